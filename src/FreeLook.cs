/*
 * Turns cam from free-look input accumulated into yaw and pitch angles. When free look is
 * disabled, it eases the camera back toward rest for one second, then snaps it there and zeroes
 * the angles.
 */
using UnityEngine;
using System.Collections;

public class FreeLook : MonoBehaviour {
	
	
	private InputManager m_inputMgr;
	
	private float yLook = 0;
	private float xLook = 0;
	
	public GameObject cam;

    public bool isMovingBack;
	// Use this for initialization
	public void Start () 
    {
		m_inputMgr = GameObject.Find("InputMgr").GetComponent<InputManager>();

	}
	
	// Update is called once per frame
	public void Update () 
    {
        if (m_inputMgr.FreeLookEnabled)
        {
            FreeLookUpdate(m_inputMgr.FreeLook.x, m_inputMgr.FreeLook.y);
        }

        if (m_inputMgr.FreeLookDisabled)
        {
            Debug.Log("ResetCall");

            ResetCamera();
        }

        if(isMovingBack)
        {
            cam.transform.localRotation = Quaternion.Slerp(cam.transform.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 4);
        }
	}
	
	public void FreeLookUpdate(float x, float y)
    {
        // While the camera is easing back, input is ignored so it cannot fight the slerp.
        if (!isMovingBack)
        {
            yLook += x;
            xLook += y;
            // Yaw is clamped to -140..140 and pitch to -89..90, and pitch is applied negated as
            // the x rotation.
            yLook = Mathf.Clamp(yLook, -140, 140);
            xLook = Mathf.Clamp(xLook, -89, 90);

            cam.transform.localRotation = Quaternion.Euler(-xLook, yLook, 0f);
        }
	}
	
	public void ResetCamera() {
        // Repeated reset calls during the return are ignored, so only one coroutine runs.
        if (!isMovingBack)
        {
            isMovingBack = true;
            StartCoroutine(StopMoving());
        }
	}

    IEnumerator StopMoving()
    {
        // After one second the camera snaps to rest and the angles are cleared, so the next free
        // look starts from zero.
        yield return new WaitForSeconds(1.0f);
        xLook = 0;
        yLook = 0; 
        cam.transform.localRotation = Quaternion.Euler(0, 0, 0);
        isMovingBack = false;
    }
}
