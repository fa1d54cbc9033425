// The host's part: builds what the game scene holds. Each public field of main, and of the game's components
// that it holds, gets an object named after the field; then the gaze targets, the penguin and its contacts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>
	/// Array lengths by field name for wire. For example, charViews gets 7 objects named charViews0
	/// to charViews6, and any array field not listed here gets 10.
	/// </summary>
	static readonly Dictionary<string, int> counts = new Dictionary<string, int> { { "heartObjs", 5 }, { "playerModels", 7 }, { "charViews", 7 }, { "texts", 8 } };
	static int targets;

	public static main build()
	{
		main m = new GameObject("main").AddComponent<main>();
		m.penguin = new GameObject("penguin");
		m.penguin.AddComponent<Rigidbody>();
		m.penguin.AddComponent<Collider>();
		// penguin and userPlayer are set first, and wire skips fields already holding a value, so
		// it keeps these.
		m.userPlayer = m.penguin.AddComponent<user>();
		wire(m);

		m.vrCamera.transform.parent = m.followobj.transform;
		// The camera and the aim share a parent, so VrMenuManager's ray from the camera through
		// the aim follows wherever the host moves the aim.
		m.targetingCamera.transform.parent = m.vrMenu.vrCamera.transform;
		m.aim.transform.parent = m.vrMenu.vrCamera.transform;
		m.aim.transform.localPosition = new Vector3(0, 1, 1);
		m.targetCase.transform.parent = m.followobj.transform;
		m.starpos.transform.parent = m.targetCase.transform;
		m.hitCore.gameObject.tag = "hit";
		m.hitCore.gameObject.AddComponent<Collider>();
		m.hitCore.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		m.hitCore.transform.parent = m.starpos.transform;
		m.hitCore.transform.localPosition = new Vector3(0, 0, 5);

		targets = 0;
		target(m.circle, "hitstart", m.startObj);
		target(m.ball_payh_bg.gameObject, "hitpayheart", m.startObj);
		target(m.circle_replay, "hitreplay", m.endReplayObj);
		target(m.circle_rank, "hitrank", m.endRankTargetObj);
		m.endReplayObj.transform.parent = m.endTargetObj.transform;
		m.endRankTargetObj.transform.parent = m.endTargetObj.transform;
		target(m.circle_back, "hitrankexit", m.endRankObj);
		target(m.circle_update, "hitupdate", m.endRankObj);
		target(m.ball_post.gameObject, "hitpost", m.endRankObj);
		target(m.circle_yes, "hityes", m.endPOSTObj);
		target(m.circle_no, "hitno", m.endPOSTObj);
		target(new GameObject("circle_char"), "hitchar", m.vrMenu.menuObj);
		target(new GameObject("circle_gamestart"), "hitgamestart", m.vrMenu.menuObj);
		foreach (GameObject view in m.vrMenu.charViews) view.transform.parent = m.vrMenu.menuObj.transform;
		m.vrMenu.label_coin.transform.parent = m.vrMenu.menuObj.transform;
		// Raycasts skip colliders that are inactive in the hierarchy, so targets under these
		// objects cannot be gazed at until shown.
		foreach (GameObject hidden in new[] { m.endPOSTObj, m.endTargetObj, m.endRankObj, m.startCntObj, m.vrMenu.menuObj }) hidden.SetActive(false);

		m.heartPayCnt.transform.parent = new GameObject("heartPayCntBox").transform;
		m.startCntObj.AddComponent<Animation>();
		m.ski_jump_track.transform.position = new Vector3(0, -100, 0);
		// Triggers for jumpzone and jump, and a solid collider for land, as user's OnTriggerEnter
		// and OnCollisionEnter expect; the host's touch command picks the message by isTrigger.
		foreach (string name in new[] { "jumpzone", "jump", "land" })
		{
			GameObject contact = new GameObject(name);
			contact.tag = name;
			contact.AddComponent<Collider>().isTrigger = name != "land";
			contact.transform.position = new Vector3(0, -100, 0);
		}
		return m;
	}

	// Targets stand apart, so that a gaze at one hits that one alone.
	static void target(GameObject g, string tag, GameObject parent)
	{
		g.tag = tag;
		g.AddComponent<Collider>();
		// Targets go to (3, 0, 10), then (6, 0, 10), and so on; the parent setter keeps that world
		// position.
		g.transform.position = new Vector3(3 * ++targets, 0, 10);
		g.transform.parent = parent.transform;
	}

	/// <summary>
	/// Fills each public instance field of c that is still null with a new object named after the
	/// field, skipping fields of type main or of non-engine types.
	/// </summary>
	static void wire(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Without the main check, a field such as hit's mn would make and wire a whole second
			// main.
			if (f.GetValue(c) != null || type == typeof(main) || !typeof(Object).IsAssignableFrom(type)) continue;
			if (!f.FieldType.IsArray)
			{
				f.SetValue(c, make(f.Name, type));
				continue;
			}
			Array items = Array.CreateInstance(type, counts.ContainsKey(f.Name) ? counts[f.Name] : 10);
			for (int i = 0; i < items.Length; i++) items.SetValue(make(f.Name + i, type), i);
			f.SetValue(c, items);
		}
	}

	/// <summary>
	/// A component gets a GameObject of its own, and the game's own component types are wired in
	/// turn, which fills nested fields such as vrMenu's.
	/// </summary>
	static Object make(string name, Type type)
	{
		if (type == typeof(GameObject)) return new GameObject(name);
		if (!typeof(Component).IsAssignableFrom(type))
		{
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
		Component c = new GameObject(name).AddComponent(type);
		if (type.Assembly == typeof(main).Assembly) wire(c);
		return c;
	}
}
