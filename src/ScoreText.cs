/*
 * Shows a floating score popup at an enemy's position, set through SetUpScore. Each frame it shows
 * the rounded value, shifts the text depth, flickers between grey and white, fades out and
 * destroys itself after five seconds.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour {
    
    public TextMesh textMesh;
    public int intScore;
    float lifeTimer;
    
	// Use this for initialization
	void Start () {
        textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
        textMesh.text = intScore.ToString();

        textMesh.offsetZ -= 10 * Time.deltaTime;

        lifeTimer += Time.deltaTime;

        textMesh.color = Color.Lerp(Color.grey, Color.white, Mathf.PingPong(5 * Time.time, 1));

        // Color.Lerp clamps t at 1, so the text is fully clear once lifeTimer reaches one second.
        textMesh.color = Color.Lerp(textMesh.color, Color.clear, lifeTimer);

        if (lifeTimer >= 5) {
            Destroy(gameObject);
        }
	}

    public void SetUpScore (Transform enemy, float score) {
        transform.position = enemy.position;

        intScore = Mathf.RoundToInt(score);
    }
}
