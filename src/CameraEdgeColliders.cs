using UnityEngine;

/// <summary>
/// Places four box colliders just outside the visible screen, using the main camera's
/// screen-to-world mapping.
/// </summary>
public class CameraEdgeColliders : MonoBehaviour {

    //Applied to mainMenu background elements, like the planets
    [Header("Colliders that surround the screen space/level")]
    public BoxCollider top;
    public BoxCollider bottom;
    public BoxCollider left;
    public BoxCollider right;

    Camera mainCamera;

    // Use this for initialization
    void Start () {

        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        //top
        top.size = new Vector3(
            mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 2, 0, 0)).x * 1.85f, //full width of screen
            1, 
            1);

        top.center = new Vector3(
            0,
            mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + 0.8f, //move the top collider just outside the darker/background image
            0);

        //bottom
        bottom.size = new Vector3(
           mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 2, 0, 0)).x * 1.85f, //full width of screen
            1,
            1);

        bottom.center = new Vector3(
            0,
            mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).y - 0.8f, //move the bottom collider just outside the darker/background image
            0);

        //right
        right.size = new Vector3(
            1,
            mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height * 2, 0)).y + 1.2f, //full height of screen
            1);

        right.center = new Vector3(
           mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x + 0.8f, //move the right collider just outside the darker/background image
            0,
            0);

        //left
        left.size = new Vector3(
            1,
            mainCamera.ScreenToWorldPoint(new Vector3(0, Screen.height * 2, 0)).y + 1.2f, //full height of screen
            1);

        left.center = new Vector3(
            mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - 0.8f, //move the left collider just outside the darker/background image
            0,
            0);

    }

}
