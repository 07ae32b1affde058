using UnityEngine;
using System;

/// <summary>
/// Lower on screen means a higher sortingOrder, so sprites further down draw in front.
/// </summary>
public class PositionRendererSorter : MonoBehaviour
{
    //This acts similarly to the old Unity 4 Sorting Layers feature, but more specific.
    //Basically, I created this script for the following reasons:
    /* -Day/Night system, I needed to create different sorting layers for lots of things, but I hate them.
     * -You cannot move sprites above other sprites using sorting layers unless they are on the same layer, so this solves that.
     * -Actors like cats, dogs, people, etc... need to be between layers to be able to move over some things and behind others, just like in the older game. (SpriteRenderer only)
     * -The trees look like the player is floating above them since we don't have perspective, so I can fix this now too.
     */
    public float y_offset; //If you need this renderer to start below a y position, you can set that here.
    private bool runOnlyOnce = false; //Making this script only activate one-time for performance. (I do not use this anymore.)

    private Renderer myRenderer;

    private void Awake()
    {
        myRenderer = gameObject.GetComponent<Renderer>();
    }

    private void LateUpdate() //I use LateUpdate over Update so I can get the player moved in the scene BEFORE it actually renders in the object's new position. If I don't do this, Unity will take a bit of time to receive and perform the rendering, and cause the object's sprite to flicker between multiple layers.
    {
        if (myRenderer != null) //If there's a SpriteRenderer that we need to act upon, then...
        {
            // Example: y 2.345 with offset 0 gives -234.5, truncated toward zero to -234; y -1.5
            // gives 150. Positions closer than 0.01 can share an order.
            myRenderer.sortingOrder = (int)((myRenderer.transform.position.y + y_offset) * -100); //Set's it's order relative to the y position. I multiply by -100 since sprite orders only accept integers (nothing with a decimal point) and because I want everything to remain ordered perfectly, even decimal points.

            if (runOnlyOnce) //If we want to only run this once, then...
            {
                Destroy(this); //Finish the script (performance).
            }
        }
        else //If the myRenderer is null, then...
        {
            // While no renderer is found this retries every frame, so a LineRenderer added later
            // is picked up.
            try
            {
                myRenderer = gameObject.GetComponent<LineRenderer>(); //Look for a LineRenderer.
            }
            catch (InvalidCastException)
            {
            }
        }
    }
}
