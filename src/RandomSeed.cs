/*
 * A seeded random sequence: the same seed gives the same numbers, so that a retried level deals the
 * same planets.
 */
public class RandomSeed {

	private System.Random random;

	public RandomSeed(int seed) {
		random = new System.Random(seed);
	}

	/// <summary>The next number in [0, 1).</summary>
	public double NextDouble() {
		return random.NextDouble();
	}
}
