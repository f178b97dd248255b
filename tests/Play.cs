using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example host in a fresh persistentDataPath, with what Debug.Log and
/// the host print kept in Output.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	protected Host Host;

	protected Play()
	{
		Console.SetOut(output);
		Host = new Host(DataPath, output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(DataPath, true);
	}

	protected string Output { get { return output.ToString(); } }

	protected string Scene { get { return SceneManager.GetActiveScene().name; } }

	// Clears what was printed so far.
	protected void Forget()
	{
		output.GetStringBuilder().Clear();
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	// Loads the scene at once, as if the game had come to it, and starts it.
	protected void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Frames(2);
	}

	// The starting of the program again on the same folder.
	protected void Restart()
	{
		Host.End();
		Host = new Host(DataPath, output);
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static GameObject[] All(string name)
	{
		return Player.sceneObjects.Where(go => go.name == name && go.activeInHierarchy).ToArray();
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}
}
