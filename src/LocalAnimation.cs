using UnityEngine;
 
[RequireComponent(typeof(Animation))] // the component requires an animation to work
public class LocalAnimation : MonoBehaviour {
    Vector3 localPos;
    bool wasPlaying; // was the animation playing previously?
    private void Awake() {
        //Firstly, store the original position.
        localPos = transform.localPosition;
        //Just say animation was not playing before the game started
        wasPlaying = false;
    }
    /// <summary>
    /// Runs in LateUpdate so the stored position is added after the Animation writes localPosition
    /// this frame. It also runs once on the frame after playback stops.
    /// </summary>
    private void LateUpdate() {
        /*if the animation is neither playing now, nor was playing, than just don't do anything 
         * this check is just so we don't go changing the position every frame. */
        if (!animation.isPlaying && !wasPlaying) return;
        //Animation is playing now, so Move this object to the right place.
        transform.localPosition += localPos;
        //remember, where are we for the 2nd and later frames
        wasPlaying = animation.isPlaying;
    }
}
