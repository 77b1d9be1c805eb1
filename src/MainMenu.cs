/*
 * Clicking this object loads the AF3D1_3 scene, and hovering starts an iTween ping-pong rotation
 * toward 180 degrees on the x axis.
 */
using UnityEngine;

public class MainMenu: MonoBehaviour {

    void Start() {
    }
    void Update() {
    }

    void OnMouseDown() {

        Application.LoadLevel("AF3D1_3");
    }

    void OnMouseOver() {

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(180, 0, 0), "time", 5f, "looptype", "pingPong", "easetype", "linear"));
    }


} 
