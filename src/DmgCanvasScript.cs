/*
 * Floating damage text that rises, keeps facing the camera and removes itself: its canvas is
 * hidden after 2 seconds and the object destroyed 1 second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DmgCanvasScript : MonoBehaviour
{
    public Canvas canvas;
    void Start(){
        StartCoroutine(delete());
    }

    void FixedUpdate(){
        GetComponent<Rigidbody>().velocity = transform.up * 2;
        // Copying the main camera's angles each physics step keeps the text facing the view.
        transform.rotation = Quaternion.Euler(Camera.main.transform.eulerAngles.x, Camera.main.transform.eulerAngles.y, Camera.main.transform.eulerAngles.z);
    }

    IEnumerator delete()
    {
        yield return new WaitForSeconds(2);
        canvas.gameObject.SetActive(false);
        yield return new WaitForSeconds(1);
        // If the canvas was made active again during the last second, the object is kept.
        if (!canvas.gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }
}
