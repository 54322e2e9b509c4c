/*
 * Polls InputManager flags each frame and forwards them to BusAnimHandler and LightManager, while
 * keeping its own pedal states. It also shows the help text or the game-over text depending on
 * RoadManager.GameOver.
 */
using UnityEngine;

public class BusComfortControls : MonoBehaviour
{
	private InputManager m_inputMgr;
	private BusAnimHandler m_busAnim;
	private RoadManager m_roadMgr;
	private LightManager m_lightMgr;
	
	public bool BrakeDown;
	public bool AcceleratorDown;
	
	private GameObject m_helpText;
	private GameObject m_gameOverText;
	
	void Start ()
	{
		m_inputMgr = FindObjectOfType(typeof(InputManager)) as InputManager;
		m_busAnim = FindObjectOfType(typeof(BusAnimHandler)) as BusAnimHandler;
		m_roadMgr = FindObjectOfType(typeof(RoadManager)) as RoadManager;
		m_lightMgr = FindObjectOfType(typeof(LightManager)) as LightManager;
		m_helpText = GameObject.Find("HelpText");
		m_gameOverText = GameObject.Find("GameOver");
	}
	
	void Update ()
	{
		if( m_inputMgr.WiperToggle )
			m_busAnim.OnOffWipers();
		
		if( m_inputMgr.VisorToggle )
			m_busAnim.UpDownVisor();
		
		// A pedal edge counts only when it matches the stored state: a press while up, or a
		// release while down. Repeated edges therefore cannot make AcceleratorDown drift from the
		// animation.
		if((m_inputMgr.AcceleratorDownThisFrame && !AcceleratorDown) || (m_inputMgr.AcceleratorUpThisFrame && AcceleratorDown))
		{
			m_busAnim.PeddleDownUp();
			AcceleratorDown = !AcceleratorDown;
		}
		
		if( m_inputMgr.BrakeDownThisFrame || m_inputMgr.BrakeUpThisFrame )
		{
			m_busAnim.BrakePeddleDownUp();
			// The brake state flips on any edge, without the matching check used for the
			// accelerator.
			BrakeDown = !BrakeDown;
		}
		
		if( m_inputMgr.InteriorLightSwitch )
			m_lightMgr.ToggleInteriorLights();
						
		if( m_inputMgr.HeadlightSwitch )
			m_lightMgr.ToggleHeadLights();
		
		if( m_inputMgr.Horn )
			m_busAnim.HornTrigger();
		
		// Help is hidden whenever the game-over text is shown.
		m_helpText.SetActive(m_inputMgr.ShowHelp && !m_roadMgr.GameOver);
		m_gameOverText.SetActive(m_roadMgr.GameOver);
	}
}
