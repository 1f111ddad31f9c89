/*
 * Drives the Game scene frame by frame: an obstacle draws its path as a gizmo line, and once
 * triggered it names the current monster, plays its sound and is gone after 1.1 seconds.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Theory]
	[InlineData ("Mouse", "(-10, -20, 0)")]
	[InlineData ("Fish", "(-10, 0, 0)")]
	[InlineData ("UFO", "(-10, 5, 0)")]
	public void ATriggeredObstacleMovesTwentyUnitsAlongItsGizmoPathThenGoes (string name, string end)
	{
		Load ("Game");
		var obstacle = GameObject.Find (name);
		obstacle.SendMessage ("OnDrawGizmos");
		Assert.Contains ("Gizmos line (10, 0, 0) to " + end, log.ToString ());
		obstacle.GetComponent<MoveObstacle> ().IsTrigger = true;
		Frames (1);
		Assert.Equal (name, GameManager.Instance.currentMonsterName);
		Assert.True (obstacle.GetComponent<AudioSource> ().isPlaying);
		Frames (1.1f);
		Assert.True (obstacle == null);
		Assert.Equal (end, obstacle.transform.position.ToString ());
	}

	[Fact]
	public void ParticlesRunOnRealTimeWhileTheGameIsPaused ()
	{
		Load ("Game");
		// A zero time scale pauses the game, so particle time near one second shows the particles
		// run on unscaled time.
		Time.timeScale = 0;
		Frames (1);
		Assert.InRange (GameObject.Find ("Particles").GetComponent<ParticleSystem> ().time, 0.95f, 1.1f);
	}
}
