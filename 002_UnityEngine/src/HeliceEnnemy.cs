/*
 * Spins one or two sprites on an enemy. Start creates a child GameObject with a SpriteRenderer for
 * each sprite, and Update rotates them around Z every frame. The type set before Start decides how
 * many children are made and which branch Update runs.
 */
using UnityEngine;

public class HeliceEnnemy : MonoBehaviour 
{
	public Sprite heliceSprite;
	
	private SpriteRenderer sub_renderer;
	private GameObject _renderer_gameobject;

	private SpriteRenderer sub_renderer1;
	private GameObject _renderer_gameobject1;

	/// <summary>
	/// Degrees per second, because Update multiplies it by Time.deltaTime. At 1000 and 60 fps, each
	/// frame turns about 16.7 degrees.
	/// </summary>
	public float rotationSpeed = 1000;

	public enum enumType
	{
		SINGLE,
		DOUBLE
	}
	public enumType type;

	private void Start()
	{
		if(type==enumType.SINGLE)
		{
			_renderer_gameobject = new GameObject("Sprite");
			// Position is set before parenting so the child starts at this object's origin. The
			// localPosition set below then replaces it.
			_renderer_gameobject.transform.position = transform.position;
			_renderer_gameobject.transform.parent = transform;
			_renderer_gameobject.transform.localScale = Vector3.one;
			
			sub_renderer = _renderer_gameobject.AddComponent<SpriteRenderer>();
			sub_renderer.sprite = heliceSprite;
			this.sub_renderer.transform.localPosition = new Vector3(0,-5,0);
			this.sub_renderer.transform.localScale = new Vector3(10,10,1);
			// Sorting order 1 draws these sprites above order-0 renderers in the same layer.
			this.sub_renderer.sortingLayerName = "EnemyShips";
			this.sub_renderer.sortingOrder = 1;
		}
		else if(type==enumType.DOUBLE)
		{
			_renderer_gameobject = new GameObject("Sprite");
			_renderer_gameobject.transform.position = transform.position;
			_renderer_gameobject.transform.parent = transform;
			_renderer_gameobject.transform.localScale = Vector3.one;
			
			sub_renderer = _renderer_gameobject.AddComponent<SpriteRenderer>();
			sub_renderer.sprite = heliceSprite;
			this.sub_renderer.transform.localScale = new Vector3(30,30,1);
			// The two sprites sit mirrored at local x -35 and 35, both at y -14.
			this.sub_renderer.transform.localPosition = new Vector3(-35,-14,0);
			this.sub_renderer.sortingLayerName = "EnemyShips";
			this.sub_renderer.sortingOrder = 1;

			_renderer_gameobject1 = new GameObject("Sprite");
			_renderer_gameobject1.transform.position = transform.position;
			_renderer_gameobject1.transform.parent = transform;
			_renderer_gameobject1.transform.localScale = Vector3.one;
			
			sub_renderer1 = _renderer_gameobject1.AddComponent<SpriteRenderer>();
			sub_renderer1.sprite = heliceSprite;
			this.sub_renderer1.transform.localScale = new Vector3(30,30,1);
			this.sub_renderer1.transform.localPosition = new Vector3(35,-14,0);
			this.sub_renderer1.sortingLayerName = "EnemyShips";
			this.sub_renderer1.sortingOrder = 1;
		}
	}
		
	private void Update()
	{
		if(type==enumType.SINGLE)
		{
			this.sub_renderer.transform.Rotate(0,0,(rotationSpeed * Time.deltaTime));
		}
		else if(type==enumType.DOUBLE)
		{

			// The two sprites turn at the same rate in opposite directions.
			this.sub_renderer.transform.Rotate(0,0,-(rotationSpeed * Time.deltaTime));
			this.sub_renderer1.transform.Rotate(0,0,(rotationSpeed * Time.deltaTime));
		}
	}

}
