using UnityEngine;

/// <summary>
/// The instances of this class is created from TrailMaker.
/// </summary>
public class TrailPoint : MonoBehaviour 
{
    public TrailMaker myCreator;
    // initial scale of this point
    public float scale;
  
    private float currentTime;
    private tk2dSprite mySprite;
    private Color spriteColor;

    void Awake()
    {
        mySprite = transform.GetComponentInChildren<tk2dSprite>();
    }

    /// <summary>
    /// Fades alpha and shrinks scale linearly with remaining time; e.g. lifeTime 2 and 0.5 s left
    /// gives alpha 0.25 and a quarter of the initial scale.
    /// </summary>
    void Update()
    {
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            spriteColor = mySprite.color;
            spriteColor.a = currentTime / myCreator.lifeTime;
            mySprite.color = spriteColor;
            mySprite.scale = Vector3.one * scale * currentTime / myCreator.lifeTime;
            
        }
        else
        {
            // The point keeps returning itself each frame only until the creator disables it
            // inside StoreOldPoint.
            myCreator.StoreOldPoint(this);
        }

    }
    // Give info about custom created trail.
    public void Initialize(TrailMaker parent)
    {
        myCreator = parent;
        currentTime = myCreator.lifeTime;
        mySprite.scale = Vector3.one * scale;
    }
}
