using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example host does and keeps what it prints.</summary>
public abstract class Game : IDisposable
{
	protected readonly StringWriter output = new StringWriter();

	protected Game()
	{
		Engine.Out = output;
		MessengerInternal.eventTable.Clear();
		// A fixed sequence, so that maps, titles and codes are the same each run
		UnityEngine.Random.seed = 1;
	}

	/// <summary>Preload, then the scene named.</summary>
	protected void Start(string theScene)
	{
		Host.Start(theScene, null);
		Engine.Run(2);
	}

	/// <summary>Runs lines of the input script.</summary>
	protected void Play(params string[] theLines)
	{
		foreach (string line in theLines)
		{
			Host.Play(line);
		}
	}

	protected string Output
	{
		get { return output.ToString(); }
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.Out = Console.Out;
	}
}
