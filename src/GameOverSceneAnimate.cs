using UnityEngine;

/// <summary>
/// Grows a sprite vertically from startPercent to full height while keeping its bottom edge fixed,
/// waits readTime, then loads the menu.
/// </summary>
public class GameOverSceneAnimate : MonoBehaviour
{

    public float lerpTime;                                  // Time it take to animate to full (in seconds)
    public float readTime;                                            // Time to wait after the animate has finished
    public float startPercent;                                // Percent of the image to start on. 
    
    private float startTime;
    private float height;
    
    private Vector3 origScale;
    private float origY;

    // Use this for initialization
    void Start()
	{
        startTime = Time.time;

        SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
        height = sr.bounds.size.y;
        origScale = transform.localScale;
        origY = transform.position.y;

        float startScale = startPercent * origScale.y;
        transform.localScale = new Vector3(origScale.x, startScale, origScale.z);
        // height already includes origScale.y, so it is divided out as in Update.
        float scaledHeight = height * startScale / origScale.y;

        // Lowers the centre by half the missing height so the bottom stays put.
        float startingY = origY - (height - scaledHeight) / 2;
        transform.position = new Vector3(transform.position.x, startingY, transform.position.z);

	}
    
    // Update is called once per frame
    void Update()
    {
        // Animation and reading time are over
        if(Time.time - startTime > lerpTime + readTime) {

            // Load main menu scene
            Application.LoadLevel("MenuScene");

        }

        // This still runs on the frame the menu load is requested.
        float secondsIn = Time.time - startTime;
        // lerpTime must be above zero; with zero it becomes infinity or NaN.
        float animPercent = secondsIn / lerpTime;

        if(animPercent >= 1.0) {
            transform.localScale = origScale;
            transform.position = new Vector3(transform.position.x, origY, transform.position.z);
        } else {
            // Lerp between a startPercent percentage height, to the 100% height
            // over lerpTime seconds
            
            float percent = animPercent * (1.0f - startPercent) + startPercent;
            // With startPercent 0.2 at the halfway point: 0.5·0.8 + 0.2 = 0.6 of full height.
            float newScale = percent * origScale.y;
            transform.localScale = new Vector3(origScale.x, newScale, origScale.z);

            float newHeight = height * newScale / origScale.y;
            
            // Because of the nature of the graphic, it starts at the bottom. Therefore
            // when the scale of the object changes, we want the bottom to remain in place:
            // so we need to lower the Y value of the object by half the height lost
            float newY = origY - ((height - newHeight) / 2);
            transform.position = new Vector3(transform.position.x, newY, transform.position.z);
        }
        
    }
}
