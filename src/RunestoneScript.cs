using UnityEngine;

/// <summary>
/// The stone the mobile enemies attack. HealthScript sets gameOver when the stone dies; the stone
/// then counts as dead, so MovementScript stops targeting it, and the game-over panel shows.
/// </summary>
public class RunestoneScript : MonoBehaviour {

	public bool gameOver;
	public bool isDead;
	public GameObject gameOverPanel;

	void Start () {
		if (gameOverPanel)
			gameOverPanel.SetActive (false);
	}

	void Update () {
		if (gameOver && !isDead) {
			isDead = true;
			if (gameOverPanel)
				gameOverPanel.SetActive (true);
		}
	}
}
