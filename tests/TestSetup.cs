/*
 * Shared helpers that run Host commands in order and look up active objects by name, with parallel
 * runs disabled for the shared host.
 */
using Example;
using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestSetup
{
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Execute(line);
		}
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}
}
