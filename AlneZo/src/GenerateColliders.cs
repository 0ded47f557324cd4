/*
 * Creates four BoxCollider2D edges just outside the main camera's view at start. It then uses them
 * to place the side walls, the top and bottom walls and the spawn point. The edges are children of
 * this object, tagged ColEdge and placed on layer 6. GetResoluation reads the left edge's
 * position, so it depends on Start having run.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Awake stores the component in the static Instance field.
/// </summary>
public class GenerateColliders : MonoBehaviour {
	public float zPosition;
	/// <summary>
	/// Half width and half height of the camera view in world units.
	/// </summary>
	private Vector2 screenSize;

	public GameObject LeftObj;
	public GameObject RightObj;
	public static GenerateColliders Instance;
	public GameObject LeftWall;
	public GameObject RightWall;
	public GameObject TopWall;
	public GameObject BottomWall;
	public GameObject SpawnBasement;

    private void Awake()
    {
	    Instance = this;
    }

    private float colThickness = 1f;
	void Start () {
		// One new empty object per side, keyed by the names used below to place each edge.
		Dictionary<string, Transform> quadEdges = new Dictionary<string, Transform>()
		{
			{ "top" , new GameObject().transform },
			{ "bottom" , new GameObject().transform },
			{ "right" , new GameObject().transform },
			{ "left" , new GameObject().transform }
		};

		var camPos = Camera.main.transform.position;
		
		// Converts the screen's corners to world points and halves the spans, which gives half the
		// visible width and half the height.
		screenSize.x = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0))) * .5f;
		screenSize.y = Vector2.Distance(Camera.main.ScreenToWorldPoint(new Vector2(0, 0)), Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height))) * .5f;
		
		foreach (KeyValuePair<string , Transform> edge in quadEdges)
		{
			edge.Value.gameObject.AddComponent<BoxCollider2D>();
			edge.Value.name = edge.Key+"1111cloaks";
			edge.Value.parent = this.transform;
			// Side edges span the full view height, and the top and bottom edges span the full
			// width, each colThickness thick.
			if(edge.Key == "left" || edge.Key == "right")
				edge.Value.localScale = new Vector3(colThickness, screenSize.y * 2, colThickness);
			else
				edge.Value.localScale = new Vector3(screenSize.x *2, colThickness, colThickness);
		}

		// Each edge is pushed out by half its thickness so its inner face sits on the view border
		// around the camera's position at start.
		quadEdges["right"].position = new Vector3(camPos.x + screenSize.x + quadEdges["right"].localScale.x * .5f, camPos.y, zPosition);
		quadEdges["left"].position = new Vector3(camPos.x - screenSize.x - quadEdges["left"].localScale.x * .5f, camPos.y, zPosition);
		quadEdges["top"].position = new Vector3(camPos.x, camPos.y + screenSize.y + quadEdges["top"].localScale.y * .5f, zPosition);
		quadEdges["bottom"].position = new Vector3(camPos.x, camPos.y - screenSize.y - quadEdges["bottom"].localScale.y * .5f, zPosition);

		quadEdges["right"].gameObject.tag = "ColEdge";
		quadEdges["left"].gameObject.tag = "ColEdge";
		quadEdges["top"].gameObject.tag = "ColEdge";
		quadEdges["bottom"].gameObject.tag = "ColEdge";

		quadEdges["right"].gameObject.layer = 6;
		quadEdges["left"].gameObject.layer = 6;
		quadEdges["top"].gameObject.layer = 6;
		quadEdges["bottom"].gameObject.layer = 6;

		LeftObj = quadEdges["left"].gameObject;
		RightObj = quadEdges["right"].gameObject;

		// The side walls sit 0.45 units inward from their edges.
		LeftWall.transform.position = new Vector3(0.45f, 0f, 0f) + LeftObj.transform.position;
		RightWall.transform.position = new Vector3(-0.45f, 0f, 0f) + RightObj.transform.position;

		// The top wall and the spawn basement go 6 units above the top edge, and the bottom wall
		// goes 6 units below the bottom edge.
		var pos = new Vector3(0, 6, 0) + quadEdges["top"].gameObject.transform.position;

		TopWall.transform.position = pos;

		SpawnBasement.transform.position = pos;
		BottomWall.transform.position = new Vector3(0, -6, 0) + quadEdges["bottom"].gameObject.transform.position;
		 
	}

	/// <summary>
	/// Scales val by the left edge's x over -3.8. Example: with the left edge at -3.8 it returns
	/// val, and at -7.6 it returns twice val.
	/// </summary>
	public float GetResoluation(float val)
	{
		float reso = 0;
		reso = LeftObj.transform.position.x* val /-3.8f;
		return reso;
	}
}
