// The host's part: the race scene, built in code from the game's classes as level 0.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the race as level 0 out of the game's scripts, setting their public fields as an editor
/// would. Every object joins the engine's scene as it is made, so Build must run inside
/// Engine.Load, right after the scene is cleared. The slime prefab is shared by the rhythm and both
/// opponents, the ring prefab by the finish and the start, and the cheer clip by the player and the
/// finish.
/// </summary>
public static class RaceScene {
	static readonly Color white = new Color (1, 1, 1), grass = new Color (0.2f, 0.6f, 0.2f);

	// Registers the scene as level 0 and loads it.
	public static void Load () {
		// Leaves Build as the only level, so a script's Application.LoadLevel(0) and each test's
		// fresh Load rebuild this same scene.
		Engine.levels.Clear ();
		Engine.levels.Add (Build);
		Engine.Load (0);
	}

	// An object at a place with its components.
	static GameObject Make (string name, float x, float y, params Component[] parts) {
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0);
		foreach (Component c in parts) {
			g.Add (c);
		}
		return g;
	}

	// A prefab does not run: it stays out of the scene until Instantiate places a copy.
	static GameObject Prefab (GameObject g) {
		// The GameObject constructor already placed it in the scene. Taken out, it gets no Start,
		// Update or contacts from the engine, while the copies Instantiate makes do join the
		// scene.
		Engine.scene.Remove (g);
		return g;
	}

	static SpriteRenderer Sprite (string name, float x, float y, Color color) {
		SpriteRenderer s = new SpriteRenderer { color = color };
		Make (name, x, y, s);
		return s;
	}

	static TextMesh Label (string name, float y) {
		TextMesh t = new TextMesh ();
		Make (name, -6, y, t, new MeshRenderer ());
		return t;
	}

	// Two anchors hang behind the snail as its children; the tail segments follow them by script.
	static void Tail (dynamic snail, Transform body) {
		// dynamic lets one method fill the same-named fields of Snail_Move and
		// OpponentSnail_Movement. For the player at (0, -4), the anchors land at (0, -4.6) and (0,
		// -5.2).
		for (int i = 1; i <= 2; i++) {
			Transform anchor = Make ("TailAnchor", 0, 0).transform;
			anchor.parent = body;
			anchor.localPosition = new Vector3 (0, -0.6f * i, 0);
			// anchor.position is read after the parent is set, so the segment starts at the
			// anchor's world place. The segment itself has no parent.
			Transform segment = Make ("Tail", anchor.position.x, anchor.position.y, new SpriteRenderer { color = white }).transform;
			if (i == 1) {
				snail.tailObj = anchor;
				snail.tail = segment;
			} else {
				snail.tailObj2 = anchor;
				snail.tail2 = segment;
			}
		}
	}

	static OpponentSnail_Movement Opponent (float x, GameObject slime) {
		OpponentSnail_Movement o = new OpponentSnail_Movement { enabled = false, mSpeed = 1.5f, rSpeed = 3, slime = slime,
			possibleDirs = new[] { "Up", "Down", "Left", "Right" } };
		Tail (o, Make ("Opponent", x, -4, o, new Collider2D ()).transform);
		return o;
	}

	/// <summary>
	/// The overlap test scales the trigger's 0.3 box by the eye's localScale, so a shrunk eye has a
	/// smaller box still.
	/// </summary>
	static Transform Eye (float x) => Make ("Eye", x, -3.3f, new EyeController { shrinkScale = new Vector3 (0.3f, 0.3f, 1), shrinkRate = 5, waitTime = 1 },
		new Collider2D { isTrigger = true, size = new Vector2 (0.3f, 0.3f) }).transform;

	public static void Build () {
		AudioClip cheer = new AudioClip { name = "cheer" };
		// The ring's trigger box is its size of 1 times its scale, so it covers more as the ring
		// grows.
		GameObject ring = Prefab (Make ("Ring", 0, 0, new CircleThingController { growSpeed = 0.1f, maxSize = 8 }, new Collider2D { isTrigger = true }));
		GameObject slime = Prefab (Make ("Slime", 0, 0, new SpriteRenderer { color = new Color (0.7f, 1, 0.7f) }));
		Text title = new Text { text = "READY" }, pressStart = new Text { text = "PRESS SPACE", enabled = false }, finishText = new Text { enabled = false };
		Make ("Title", 0, 3, title);
		Make ("PressStart", 0, 2, pressStart);
		Make ("FinishText", 0, 1, finishText);
		TextMesh feedback = Label ("Feedback", 4), points = Label ("Points", 3), combo = Label ("Combo", 2);
		Make ("GUI", 0, 0, new GUIController { GUIStuff = new[] { feedback.gameObject, points.gameObject, combo.gameObject } });

		Snail_Move move = new Snail_Move { enabled = false, mSpeed = 2, rSpeed = 5, cheer = cheer };
		Rhythm rhythm = new Rhythm { bpm = 120, pointsGiven = 10, comboStart = 3, slime = slime,
			feedbackText = feedback, pointsText = points, comboText = combo,
			paperSpriRend = Sprite ("Paper", 6, 3, white), spaceBarSpriRend = Sprite ("SpaceBar", 6, 2, new Color (0.5f, 0.5f, 0.5f)),
			grassSpriRend = new[] { Sprite ("Grass", -7, 0, grass), Sprite ("Grass", 7, 0, grass) },
			paperStartColor = white, paperColor = new Color (1, 1, 0.4f), spaceStartColor = new Color (0.5f, 0.5f, 0.5f), spaceColor = white,
			grassStartColor = grass, grassColor = new Color (0.5f, 1, 0.3f) };
		GameObject player = Make ("Player", 0, -4, move, rhythm, new AudioSource (), new Collider2D ());
		player.tag = "Player";
		Tail (move, player.transform);
		// Must follow Tail, which fills move.tail; copied earlier, the rhythm would hold null.
		rhythm.tail = move.tail;
		OpponentSnail_Movement[] opponents = { Opponent (-1.5f, slime), Opponent (1.5f, slime) };

		// The 12 by 1 trigger at y 5 meets the player's 1 by 1 box once the gap in y is under 1.
		// So from y -4, the player has to pass y 4.
		Make ("Finish", 0, 5, new Race { trigTrue = true, finishText = finishText, cheer = cheer, circleThing = ring },
			new AudioSource (), new Collider2D { isTrigger = true, size = new Vector2 (12, 1) });
		Make ("Camera", 0, 0, new CameraFollow { centerPoint = Make ("Centre", 0, 0).transform, dividby = 2 });
		Make ("Kid", -3.7f, -3.5f, new SpriteRenderer (), new Kid { lookSpeed = 5, eyes = new[] { Eye (-3.9f), Eye (-3.5f) },
			skinColors = new[] { new Color (1, 0.85f, 0.7f), new Color (0.8f, 0.6f, 0.4f), new Color (0.45f, 0.3f, 0.2f) },
			snails = new[] { player.transform, opponents[0].transform, opponents[1].transform } });
		Make ("StartGame", 0, 0, new StartGame { titleText = title, pressStartText = pressStart, circleThing = ring,
			player = player.transform, oSnails = opponents, pSnail = move });
	}
}
