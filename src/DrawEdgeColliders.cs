/*
 * Keeps four corner objects inset from the Top, Bottom, Left and Right walls and draws a closed
 * loop through them, with each corner's LineRenderer ending at the next corner. Placement runs
 * twice, 0.2 seconds after Start, and afterwards only while NewWave reports a wave switch. Every
 * physics step also scrolls the line texture.
 */
using UnityEngine;
using System.Collections;

public class DrawEdgeColliders : MonoBehaviour
{
	GameObject nw;
	GameObject sw;
	GameObject se;
	GameObject ne;
    Transform top;
    Transform bottom;
    Transform left;
    Transform right;
	GameObject gm;
	LineRenderer lineRend;
	float xOffset;
	float yOffset;
	float textureOffset = 0;

	void Start()
	{
		nw = GameObject.Find("NW");
		sw = GameObject.Find("SW");
		se = GameObject.Find("SE");
		ne = GameObject.Find("NE");
		top = GameObject.Find("Top").transform;
		bottom = GameObject.Find("Bottom").transform;
		left = GameObject.Find("Left").transform;
		right = GameObject.Find("Right").transform;
		gm = GameObject.Find("GameManager");
		StartCoroutine(InitialPositioning());
		// The inset is half of this object's scale times the wall's scale on that axis, e.g. 1 ×
		// 0.5 / 2 = 0.25 units.
		xOffset = this.transform.localScale.x * right.localScale.x / 2;
		yOffset = this.transform.localScale.y * top.localScale.y / 2;
	}
	void UpdatePosition()
	{
		xOffset = this.transform.localScale.x * right.localScale.x / 2;
		yOffset = this.transform.localScale.y * top.localScale.y / 2;
		nw.transform.position = new Vector3(left.position.x + xOffset, top.position.y - yOffset, top.position.z);
		// The NW, SW and SE lines end at a corner that is moved later in this call, so they lag
		// one call behind; hence the double call in InitialPositioning.
		nw.GetComponent<LineRenderer>().SetPosition(0, nw.transform.position);
		nw.GetComponent<LineRenderer>().SetPosition(1, sw.transform.position);
		sw.transform.position = new Vector3(left.position.x + xOffset, bottom.position.y + yOffset, top.position.z);
		sw.GetComponent<LineRenderer>().SetPosition(0, sw.transform.position);
		sw.GetComponent<LineRenderer>().SetPosition(1, se.transform.position);
		se.transform.position = new Vector3(right.position.x - xOffset, bottom.position.y + yOffset, top.position.z);
		se.GetComponent<LineRenderer>().SetPosition(0, se.transform.position);
		se.GetComponent<LineRenderer>().SetPosition(1, ne.transform.position);
		ne.transform.position = new Vector3(right.position.x - xOffset, top.position.y - yOffset, top.position.z);
		ne.GetComponent<LineRenderer>().SetPosition(0, ne.transform.position);
		ne.GetComponent<LineRenderer>().SetPosition(1, nw.transform.position);
	}
	void FixedUpdate()
	{
		if (gm.GetComponent<NewWave>().switchingWave)
		{
			UpdatePosition();
		}

		textureOffset -= Time.deltaTime / 20;
		// At a 0.02 s fixed step the offset drops 0.001 per step, and adding 10 keeps it bounded.
		if (textureOffset < -10) textureOffset += 10;
		nw.GetComponent<LineRenderer>().sharedMaterials[0].SetTextureOffset("_MainTex", new Vector2(textureOffset, 0));
	}

	IEnumerator InitialPositioning()
	{
		yield return new WaitForSeconds(0.2f);
		UpdatePosition();
		UpdatePosition();
	}
}
