/*
 * Forwards a UI press to InAppMenu: on pointer release, the name of the EventSystem's selected
 * object is passed to InappFtn on the object named InApp.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class inappNew : MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
    GameObject inappObject;
    InAppMenu inappScript;
    EventSystem currentBtn;
	// Use this for initialization
	void Start () {
        currentBtn = EventSystem.current;
        inappObject = GameObject.Find("InApp");
        inappScript = inappObject.GetComponent<InAppMenu>();
    }
	
	// Update is called once per frame
	void Update () {

	}

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Reads the EventSystem selection rather than eventData, so the name sent is whichever object
    /// is selected at release.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        print(currentBtn.currentSelectedGameObject.name);
        inappScript.InappFtn(currentBtn.currentSelectedGameObject.name);
    }
}
