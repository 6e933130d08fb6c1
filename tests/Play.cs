using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test launches the example's game afresh and plays it as a player would, then reads the
/// scene, the prefs and the printed lines.
/// </summary>
public abstract class Play {

	readonly StringWriter printed = new StringWriter ();

	protected Play () {
		Console.SetOut (printed);
		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// A launch on what is saved, with the cash given saved first.
	/// </summary>
	protected static void Launch (int cash = 0) {
		if (cash > 0) {
			PlayerPrefs.SetInt ("playerCash", cash);
			PlayerPrefs.Save ();
		}
		Game.Start ();
	}

	/// <summary>
	/// From the main menu through the garage to gameplay in the Ram.
	/// </summary>
	protected void Drive () {
		Launch ();
		Acts ("MainmenuDirector.pressPlay", "GarageDirectorScript.pressPlay");
	}

	/// <summary>
	/// Plays the acts and returns what they printed.
	/// </summary>
	protected string Acts (params string[] lines) {
		int from = printed.GetStringBuilder ().Length;
		foreach (string line in lines) {
			Game.Act (line);
		}
		return printed.ToString ().Substring (from);
	}

	protected static T Find<T> () where T : Component {
		return (T)Game.Find (typeof (T).Name);
	}

	protected static GameObject Named (string name) {
		return Game.Named (name);
	}

	protected static int Cash {
		get { return PersistentPlayerData.Instance.GetPlayerCash; }
	}

	protected static Color Paint (GameObject car) {
		return car.GetComponentsInChildren<MeshRenderer> ()[0].materials[0].GetColor ("_BaseColor");
	}
}
