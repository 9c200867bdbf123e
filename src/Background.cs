/*
 * Swaps this object's sprite between two backgrounds when LevelManager raises its theme-change
 * event. theme1 shows background1, theme2 shows background2, and any other theme leaves the sprite
 * unchanged.
 */
using UnityEngine;

public class Background : MonoBehaviour {

    public Sprite background1;
    public Sprite background2;

    public void Start()
    {
        // Only themes raised after this subscription take effect; the current theme is not applied
        // here.
        LevelManager.instance.ChangeThemeEvent += ChangeBackgroundTheme;

    }
    public void ChangeBackgroundTheme(LevelManager.Theme theme)
    {
        switch (theme)
        {
            
            case LevelManager.Theme.theme1:
                {
                    GetComponent<SpriteRenderer>().sprite = background1;
                    break;
                }
            case LevelManager.Theme.theme2:
                {
                    GetComponent<SpriteRenderer>().sprite = background2;
                    break;
                }
            default:
                break;
        }
    }

}
