using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's host part: it starts scene 0, runs frames at a fixed frame time, turns typed
/// commands into input and contacts, and prints what the player sees and hears.
/// </summary>
public static class Host
{
	public const string Commands =
		"tap TAG | key escape | swipe left|right|up | wait SECONDS | ball X Y VX VY | hit NAME | touch NAME";

	/// <summary>The first object of the scene shown last: once destroyed, another scene has been loaded.</summary>
	static GameObject sceneMark;

	public static void Start()
	{
		Engine.scenes[0] = Scenes.BuildMenus;
		Engine.scenes[1] = Scenes.BuildMatch;
		Engine.output.Clear();
		Engine.LoadLevel(0);
		Engine.Frame();
		sceneMark = Engine.Objects.First();
	}

	/// <summary>Runs one command and returns what the player then sees and hears.</summary>
	public static string Run(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return Describe();
		try
		{
			string said = Execute(words[0].ToLowerInvariant(), words.Skip(1).ToArray());
			if (said != null) Engine.Log(said);
			// A scene loaded at the end of the last frame shows once its scripts have started.
			if (!sceneMark)
			{
				Engine.Frame();
				sceneMark = Engine.Objects.First();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Engine.Log("usage: " + Commands);
		}
		return Describe();
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static string Execute(string command, string[] args)
	{
		Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		switch (command)
		{
			case "tap":
				return Tap(args[0], centre);
			case "key":
				if (args[0] != "escape") return "keys: escape";
				Input.PressKey(KeyCode.Escape);
				Engine.Frame();
				return null;
			case "swipe":
				Vector3 end = centre + (args[0] == "left" ? new Vector3(-Screen.width / 4f, 0, 0)
					: args[0] == "right" ? new Vector3(Screen.width / 4f, 0, 0)
					: args[0] == "up" ? new Vector3(0, Screen.height / 4f, 0) : throw new FormatException());
				Input.SetTouch(true, centre);
				Engine.Frame();
				Input.SetTouch(false, end);
				Engine.Frame();
				return null;
			case "wait":
				for (int frames = (int)Math.Round(Number(args[0]) / Engine.frameTime); frames > 0; frames--) Engine.Frame();
				return null;
			case "ball":
				GameObject ball = Find("Ball");
				if (!ball) return "there is no ball";
				ball.transform.position = new Vector3(Number(args[0]), Number(args[1]), ball.transform.position.z);
				ball.rigidbody2D.velocity = new Vector2(Number(args[2]), Number(args[3]));
				return null;
			case "hit":
			case "touch":
				return Contact(args[0], command == "hit");
			default:
				return "commands: " + Commands;
		}
	}

	static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
	}

	/// <summary>A finger press and release on the visible button with that tag (or a flag's name), over two frames, with a frame before and after.</summary>
	static string Tap(string tag, Vector3 point)
	{
		Engine.Frame();
		if (Scenes.gameStateCollider && Scenes.gameStateCollider.enabled) return "the screen is covered: the tap does nothing";
		GameObject button = Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && go.GetComponent<Collider2D>()
			&& (go.GetComponent<ButtonScript>() || go.GetComponent<FlagButtonScript>()) && (go.tag == tag || go.name == tag));
		if (!button) return "no visible button " + tag;
		Input.SetTouch(true, point);
		Engine.Send(button, "OnMouseOver", null);
		Engine.Frame();
		Input.SetTouch(false, point);
		Engine.Send(button, "OnMouseOver", null);
		Engine.Frame();
		Engine.Frame();
		return null;
	}

	/// <summary>The ball meets the object: a collision (hit) or a trigger (touch), entered then left, to the scripts of both.</summary>
	static string Contact(string name, bool collision)
	{
		GameObject ball = Find("Ball");
		GameObject other = Find(name);
		if (!ball || !other) return "no ball or no " + name + " in play";
		Collider2D collider = other.GetComponent<Collider2D>();
		if (!collider || !collider.enabled || Physics2D.GetIgnoreLayerCollision(ball.layer, other.layer))
			return "the ball passes " + name + " without contact";
		foreach (string phase in new[] { "Enter2D", "Exit2D" })
		{
			if (collision)
			{
				Engine.Send(ball, "OnCollision" + phase, new Collision2D(other));
				Engine.Send(other, "OnCollision" + phase, new Collision2D(ball));
			}
			else
			{
				Engine.Send(other, "OnTrigger" + phase, ball.GetComponent<Collider2D>());
				Engine.Send(ball, "OnTrigger" + phase, collider);
			}
		}
		return null;
	}

	static string Body(string name)
	{
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
		if (!go) return name + " gone";
		return go.name + " at " + go.transform.position + " moving " + go.rigidbody2D.velocity;
	}

	/// <summary>The scene, open panels, visible buttons, texts, bracket, bodies, then the sounds, ads, pages and logs since the last command.</summary>
	public static string Describe()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("scene " + Application.loadedLevel
			+ " | open: " + string.Join(", ", Scenes.panels.Where(p => p && p.activeInHierarchy).Select(p => p.name)));
		List<GameObject> live = Engine.Objects.Where(go => go.activeInHierarchy).ToList();
		text.AppendLine("buttons: " + string.Join(", ", live.Where(go => go.GetComponent<ButtonScript>() || go.GetComponent<FlagButtonScript>())
			.Select(go => (go.GetComponent<FlagButtonScript>() ? go.name : go.tag) + (go.GetComponent<SpriteRenderer>().color == Color.gray ? " (gray)" : ""))));
		foreach (GameObject go in live)
		{
			tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
			if (mesh && mesh.text != string.Empty) text.AppendLine("  " + go.name + ": " + mesh.text);
		}
		foreach (SpriteRenderer[] round in Scenes.bracket)
			if (round[0].gameObject.activeInHierarchy)
				text.AppendLine("  " + round[0].transform.parent.name + ": " + string.Join(" ", round.Select(slot =>
					slot.sprite.name + (slot.color == Color.red ? "(out)" : "") + (slot.GetComponent<Animator>().enabled ? "(you)" : ""))));
		if (Scenes.bracket.Count > 0 && Scenes.bracket[0][0].gameObject.activeInHierarchy)
			text.AppendLine("  opponent of the current match: " + Scenes.countries[Constants.opponentPlayerIndex]);
		if (Application.loadedLevel == 1)
		{
			GameObject background = Engine.Objects.FirstOrDefault(go => go.name == "Background");
			text.AppendLine("  background " + background.GetComponent<SpriteRenderer>().sprite?.name + ", "
				+ string.Join(", ", new[] { "Player", "Opponent" }.Select(n => Engine.Objects.First(go => go.name == n))
				.Select(go => go.name + " " + go.GetComponent<Animator>().runtimeAnimatorController?.name)));
			text.AppendLine("  " + string.Join("; ", new[] { "Ball", "Player", "Opponent" }.Select(Body)));
		}
		foreach (string line in Engine.output) text.AppendLine("> " + line);
		Engine.output.Clear();
		return text.ToString();
	}
}
