/*
 * A pooled pickup that plays an idle animation for its type, counts down a lifetime and then hands
 * itself back to its parent's ShipStats pool. The hand-back happens either when the lifetime runs
 * out or 0.85 seconds after the bonus is taken. SetMyType sets the type and at once applies the
 * current theme, which starts the idle animation and resets the lifetime from Consts. The
 * theme-change event repeats that step whenever the theme switches. Returning the bonus
 * deactivates it, which also stops Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BonusClass : MonoBehaviour {
    private tk2dSpriteAnimator myAnimation;
    private BonusType myType;
    /// <summary>
    /// Must point to an object with a ShipStats component before the bonus is returned, because
    /// DestroyBonus reads it.
    /// </summary>
    private GameObject myParent;

    /// <summary>
    /// Seconds left before the bonus returns itself. It is 100 until a theme is applied, then one
    /// of the Consts lifetimes of 10 seconds.
    /// </summary>
    float lifeTime = 100f;

    public enum BonusType
    {
        plusHp,
        minusHp,
        shield
    }

    public BonusType MyType
    {
        get
        {
            return myType;
        }

        set
        {
            myType = value;
        }
    }
    public GameObject MyParent
    {
        get
        {
            return myParent;
        }

        set
        {
            myParent = value;
        }
    }

    void Awake() {

        
        // Cached in Awake so the animator is ready even when SetMyType is called before Start.
        myAnimation = GetComponent<tk2dSpriteAnimator>();
    }
	void Start () {
        // Start runs once per object, so pooled reuse keeps this single subscription.
        LevelManager.instance.ChangeThemeEvent += ChangeSpriteByTheme;

    }
    /// <summary>
    /// Both themes choose the same clips and lifetimes, so a theme change restarts the idle
    /// animation and refills the lifetime. For example, a minusHp bonus with 3 seconds left goes
    /// back to 10.
    /// </summary>
    public void ChangeSpriteByTheme(LevelManager.Theme theme)
    {
        switch (theme)
        {
            
            case LevelManager.Theme.theme1:
                {
                    switch (MyType)
                    {
                        case BonusType.minusHp:
                            {
                                myAnimation.Play("Bonus_MinusHp_idle");
                                lifeTime = Consts.minusHpBonusLifetime;
                                break;
                            }
                        case BonusType.plusHp:
                            {
                                myAnimation.Play("Bonus_PlusHp_idle");
                                lifeTime = Consts.plusHpBonusLifetime;
                                break;
                            }
                        case BonusType.shield:
                            {
                                myAnimation.Play("Bonus_Shield_idle");
                                lifeTime = Consts.shieldBonusLifetime;
                                break;
                            }
                    }
                    break;
                }
            case LevelManager.Theme.theme2:
                {
                    switch (MyType)
                    {
                        case BonusType.minusHp:
                            {
                                Debug.Log("am intrat in cazul " + MyType);
                                myAnimation.Play("Bonus_MinusHp_idle");
                                lifeTime = Consts.minusHpBonusLifetime;
                                break;
                            }
                        case BonusType.plusHp:
                            {
                                Debug.Log("am intrat in cazul "+ MyType);
                                myAnimation.Play("Bonus_PlusHp_idle");
                                lifeTime = Consts.plusHpBonusLifetime;
                                break;
                            }
                        case BonusType.shield:
                            {
                                Debug.Log("am intrat in cazul " + MyType);
                                myAnimation.Play("Bonus_Shield_idle");
                                lifeTime = Consts.shieldBonusLifetime;
                                break;
                            }
                    }
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// Call this each time the bonus is taken from the pool, since it is the step that resets
    /// lifeTime; otherwise lifeTime keeps the value it had when the bonus was last returned.
    /// </summary>
    public void SetMyType(BonusType bonusType)
    {
        MyType = bonusType;
        ChangeSpriteByTheme(LevelManager.instance.gameTheme);                
    }
    /// <summary>
    /// The argument decides the animation, not MyType. In theme2 a shield plays nothing here, so
    /// its idle clip keeps running until the bonus is returned.
    /// </summary>
    public void BonusTaken(BonusType bonusType)
    {
        switch (LevelManager.instance.gameTheme)
        {
            case LevelManager.Theme.theme1:
                {
                    switch (bonusType)
                    {
                        case BonusType.minusHp:
                            {
                                myAnimation.Play("Bonus_active");

                                break;
                            }
                        case BonusType.plusHp:
                            {
                                myAnimation.Play("Bonus_active");

                                break;
                            }
                        case BonusType.shield:
                            {
                                myAnimation.Play("Bonus_active");

                                break;
                            }
                    }
                    break;
                }
            case LevelManager.Theme.theme2:
                {
                    switch (bonusType)
                    {
                        case BonusType.minusHp:
                            {
                                myAnimation.Play("Bonus_active");

                                break;
                            }
                        case BonusType.plusHp:
                            {
                                myAnimation.Play("Bonus_active");

                                break;
                            }
                        case BonusType.shield:
                            {
                                break;
                            }
                    }
                    break;
                }

            default:
                break;
        }
        // Both branches of WaitForAnimation wait the same 0.85 seconds, so the return time does
        // not depend on the type.
        StartCoroutine(WaitForAnimation(bonusType == BonusType.shield));

    }   
    
    IEnumerator WaitForAnimation(bool shield) {

        if(shield)
        {
            yield return new WaitForSeconds(0.85f);
        }else
        {
            yield return new WaitForSeconds(0.85f);
        }
        
        DestroyBonus();
    }

    private void DestroyBonus()
    {
        // The bonus is handed back to the pool first and then deactivated. Deactivating stops any
        // pending WaitForAnimation, so a bonus whose lifetime runs out during the wait is returned
        // only once.
        MyParent.GetComponent<ShipStats>().ReaddBonusInPool(gameObject);
        gameObject.SetActive(false);
    }
	
	void Update () {

        // Counts down by frame time while positive; for example, at 60 fps a 10-second lifetime
        // lasts about 600 frames.
        if(lifeTime > 0)
        {
            lifeTime -= Time.deltaTime;
        }
        // Checked after the decrement, so the frame whose decrement takes lifeTime below zero is
        // the frame that returns the bonus.
        if(lifeTime < 0)
        {
            DestroyBonus();
        }
    }

}
