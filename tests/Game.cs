/*
 * A shared base for the test classes: each test builds a fresh host and levels in its constructor,
 * then loads a level and steps frames. The helpers look things up through the scene, the GUI draw
 * record and the log.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene, prefs, time and input, with the example's levels.
public abstract class Game
{
	protected Game()
	{
		Host.Reset();
		Levels.Register();
	}

	protected static void Load(int level) => Program.Load(level);

	protected static T Find<T>() where T : Component => Program.Find<T>();
	protected static bool Drawn(string what) => GUI.drawn.Exists(d => d.what == what);
	protected static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, $"{actual} is not {expected}");
	protected static bool Logged(string line) => Debug.log.Contains(line);

	/// <summary>
	/// Instantiates a prefab on the road at x and z with no rotation.
	/// </summary>
	protected static GameObject Put(GameObject prefab, float x, float z) =>
		(GameObject)Object.Instantiate(prefab, new Vector3(x, Levels.Road, z), Quaternion.identity);

	protected static GameObject Box(string name, string tag, float x, float z, float size = 1) =>
		Levels.Box(Levels.Obj(name, x, Levels.Road, z, tag: tag), size, size, size).gameObject;

	protected EnemySpawn spawn;
	protected static int Cash => PlayerPrefs.GetInt("Cash");

	// Level 2 with the chosen bike started and no traffic.
	protected BikeControl Ride(int bike = 0)
	{
		PlayerPrefs.SetInt("Bike_Num", bike);
		Load(2);
		spawn = Find<EnemySpawn>();
		spawn.gameObject.SetActive(false);
		Host.Frame();
		Host.Frame();
		return Find<BikeControl>();
	}
}
