/*
 * Shows its first child in theme1 and hides it in theme2 whenever LevelManager raises its
 * theme-change event.
 */
using UnityEngine;

public class EnvironmentController : MonoBehaviour {


    GameObject child;

    void Start()
    {
         // Needs at least one child, since GetChild(0) throws otherwise. The subscription is
         // skipped when no LevelManager exists.
         child = transform.GetChild(0).gameObject;

        if (LevelManager.instance != null)
        {
            LevelManager.instance.ChangeThemeEvent += SwitchTheme;
        }
    }
    void SwitchTheme(LevelManager.Theme theme)
    {
        switch (theme)
        {
        
            case LevelManager.Theme.theme1:
                {
                    child.SetActive(true);
                    break;
                }
            case LevelManager.Theme.theme2:
                {
                    child.SetActive(false);
                    break;
                }
            default:
                break;
        }
    }
}
