/*
 * Forces the main camera to a 0.6 aspect and derives the play areas and four wall colliders from
 * its orthographic size. GameBorderBounds reaches below the view by OffsetY half-heights.
 * ScreenBorderBounds is one view shifted up by half a view.
 */
using UnityEngine;

public class GameBounds : MonoBehaviour
{
	private static GameBounds _instance = null;

	public float BoundsThickness;

	public float BoundsMargin;

	public float OffsetY;

	public float OffsetYCollider;

	private Camera _game_camera;

	public static GameBounds Instance
	{
		get
		{
			return GameBounds._instance;
		}
	}

	public Bounds GameBorderBounds
	{
		get;
		private set;
	}

	public Bounds ScreenBorderBounds
	{
		get;
		private set;
	}

	/// <summary>
	/// Example: size 5 gives half extents (3, 5). With OffsetY 0.2 the game bounds centre drops by
	/// 1 and its height becomes 12.
	/// </summary>
	private void Awake()
	{
		GameBounds._instance = this;
		this._game_camera = Camera.main;
		this._game_camera.aspect = 0.6f;
		Vector2 halfExtents = new Vector2(this._game_camera.orthographicSize * this._game_camera.aspect, this._game_camera.orthographicSize);
		this.GameBorderBounds = new Bounds(new Vector3(base.transform.position.x, base.transform.position.y - this.OffsetY * halfExtents.y, base.transform.position.z), new Vector3(halfExtents.x * 2f, halfExtents.y * 2f * (1f + this.OffsetY)));
		this.ScreenBorderBounds = new Bounds(new Vector3(base.transform.position.x, base.transform.position.y + halfExtents.y, base.transform.position.z), new Vector3(halfExtents.x * 2f, halfExtents.y * 2f));
		BoxCollider2D[] walls = base.GetComponents<BoxCollider2D>();
		for (int i = 0; i < walls.Length; i++)
		{
			// Colliders 0 to 3 are the left, right, bottom and top walls, each placed half its
			// thickness plus the margin beyond the edge. A positive OffsetYCollider pushes only
			// the top wall out, and a negative one pulls only the bottom wall in. Any further
			// collider gets zero offset.
			walls[i].offset = new Vector2((i != 0) ? ((i != 1) ? 0f : (halfExtents.x + this.BoundsThickness / 2f + this.BoundsMargin)) : (-halfExtents.x - this.BoundsThickness / 2f - this.BoundsMargin), (i != 2) ? ((i != 3) ? 0f : (halfExtents.y * (1f + Mathf.Max(0f, this.OffsetYCollider)) + this.BoundsThickness / 2f + this.BoundsMargin)) : (-halfExtents.y * (1f + Mathf.Min(0f, this.OffsetYCollider)) - this.BoundsThickness / 2f - this.BoundsMargin));
			walls[i].size = new Vector2((i != 2 && i != 3) ? this.BoundsThickness : ((halfExtents.x + this.BoundsThickness + this.BoundsMargin) * 2f), (i != 0 && i != 1) ? this.BoundsThickness : ((halfExtents.y + this.BoundsThickness + this.BoundsMargin) * 2f));
		}
	}
}
