/*
 * Drives the in-game bomb button, which holds at most one bomb. useBomb and addBomb flip the
 * available flag and swap the sprite and spinning overlay. A tap while available uses the bomb and
 * places a pooled PlayerBomb at the main ship. Awake calls useBomb, so the button starts empty
 * until addBomb is called.
 */
using UnityEngine; 
 
public class BombButton : MonoBehaviour 
	{

	public UIWidget rotationWidget;
	[Range(1, 6)]
	public float rotationSpeed;
	public TransitionWidget fader;
	private bool _available = true;
	private UISprite _sprite;
	private UIButton _button;
	private BoxCollider _collider;
	private TransitionWidget _transition;
	
	void Awake() 
		{
		_sprite = GetComponent<UISprite>();
		_button = GetComponent<UIButton>();
		_collider = GetComponent<BoxCollider>();
		_transition = GetComponent<TransitionWidget>();
		// _available starts true only so that this call passes its guard and switches the button
		// to the empty look.
		useBomb();
		}
	
	void Update() 
		{
		// Unscaled time keeps the overlay spinning even when the game's time scale is zero; at
		// speed 2 and 3 s the angle is -6.
		if (_available && rotationWidget.drawCall)
			rotationWidget.drawCall.dynamicMaterial.SetFloat("_Angle", -Time.unscaledTime * rotationSpeed);
		}
	
	public bool available 
		{
		get
			{
			return _available;
			}
		}
	
	void OnClick() 
		{
		// A tap sets off the player's bomb at the main ship, if one is available.
		if (!available)
			return;
		useBomb();
		Pool.Instance.GetInstance("PlayerBomb").transform.position = Squadron.Instance.MainShipController.transform.position;
		}
	
	public void setEnabled(bool enabled) 
		{
		_collider.enabled = enabled;
		if (enabled)
			{
			_transition.ComeIn();
			} 
		else 
			{
			_transition.Leave();
			}
		}
	
	public void addBomb() 
		{
		addBomb(false);
		}
		
	public void addBomb(bool anim) 
		{
		if (_available) 
			{
			return;
			}
	
		_available = true;
		_sprite.spriteName = "Bomb_Button";
		_button.normalSprite = "Bomb_Button";
		rotationWidget.gameObject.SetActive(true);
		if (anim)
			fader.ComeIn();
		}
	
	public void useBomb()
		{
		if (!_available)
			{
			return;
			}
		
		_available = false;
		_sprite.spriteName = "Bomb_Button_Indisponible";
		_button.normalSprite = "Bomb_Button_Indisponible";
		rotationWidget.gameObject.SetActive(false);
		}
	
	public void setActive(bool b) 
		{
		_collider.enabled = b;
		}
	}
