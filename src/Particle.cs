using UnityEngine;

public class Particle : MonoBehaviour {
	
	public Vector2 gravity = new Vector2(0,0); // obviously for a 2D game, we only need a 2D vector
	public Vector2 velocity; // again, for a 2D game, we only need a 2D vector
    public float cumulativeTime;
    private float TIME_STEP = 0.0167F;

    private float timeLeft = 0F;

    public void Start() {
    }

    public void update(float deltaTime) {
        this.cumulativeTime += deltaTime;
        this.timeLeft += deltaTime;
        while (timeLeft > TIME_STEP) {
            this.timeLeft = this.timeLeft - TIME_STEP;
            Vector3 n = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(n.x + velocity.x * this.TIME_STEP, n.y + velocity.y * this.TIME_STEP, n.z);
            velocity += gravity * TIME_STEP;
        }
    }
}
