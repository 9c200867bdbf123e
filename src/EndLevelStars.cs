/*
 * A scene singleton that shows the end-of-level star rating by switching three full/empty object
 * pairs.
 */
using UnityEngine;

public class EndLevelStars : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last EndLevelStars to wake is the one that callers reach.
    /// </summary>
    public static EndLevelStars instance;

    public GameObject star1Full;
    public GameObject star1Empty;

    public GameObject star2Full;
    public GameObject star2Empty;


    public GameObject star3Full;
    public GameObject star3Empty;

    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// For 1 to 3 stars, that many stars show full and the rest show empty; for example, 2 shows
    /// full, full, empty. Any other value, 0 included, changes nothing, so the objects keep the
    /// state the scene or an earlier call left.
    /// </summary>
    public void ShowEndLevelStars(int numberOfStars)
    {
        switch (numberOfStars)
        {
            case 1:
                {
                    star1Full.SetActive(true);
                    star1Empty.SetActive(false);

                    star2Full.SetActive(false);
                    star2Empty.SetActive(true);

                    star3Full.SetActive(false);
                    star3Empty.SetActive(true);
                    break;
                }
            case 2:
                {
                    star1Full.SetActive(true);
                    star1Empty.SetActive(false);

                    star2Full.SetActive(true);
                    star2Empty.SetActive(false);

                    star3Full.SetActive(false);
                    star3Empty.SetActive(true);
                    break;
                }
            case 3:
                {
                    star1Full.SetActive(true);
                    star1Empty.SetActive(false);

                    star2Full.SetActive(true);
                    star2Empty.SetActive(false);

                    star3Full.SetActive(true);
                    star3Empty.SetActive(false);
                    break;
                }
            default:
                break;
        }
    }
}
