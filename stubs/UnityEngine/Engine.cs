// Stand-in for the Unity engine (UnityEngine): the player loop, scene loading and the physics step.
// Engine is the host's side: the program registers scenes, loads one and steps frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_TIME = 1f / 60f;
		public const float FIXED_TIME = 0.02f;

		/// <summary>Scene builders by name: each creates its objects and sets their fields.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string sceneName;
		public static int frameCount;
		public static bool quit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string nextScene;
		private static float fixedTime;
		private static HashSet<long> contacts = new HashSet<long>();

		public static void LoadScene(string name)
		{
			objects.Clear();
			contacts.Clear();
			sceneName = name;
			scenes[name]();
			AwakeAll();
		}

		/// <summary>Takes an object and its children out of the scene: only its copies live.</summary>
		public static void MakePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
			{
				MakePrefab(child.gameObject);
			}
		}

		public static T Find<T>() where T : Component
		{
			List<T> found = FindAll<T>();
			return found.Count > 0 ? found[0] : null;
		}

		public static List<T> FindAll<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is T)
					{
						found.Add((T)c);
					}
				}
			}
			return found;
		}

		public static void Touch()
		{
			Input.touched = true;
		}

		/// <summary>One frame: Awake, Start, FixedUpdate with physics, Update, coroutines, LateUpdate, destroys.</summary>
		public static void Frame()
		{
			frameCount++;
			Input.anyKeyDown = Input.touched;
			Input.touched = false;
			Time.unscaledTime += FRAME_TIME;
			Time.deltaTime = FRAME_TIME * Time.timeScale;
			Time.time += Time.deltaTime;
			AwakeAll();
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			fixedTime += Time.deltaTime;
			while (fixedTime >= FIXED_TIME)
			{
				fixedTime -= FIXED_TIME;
				CallAll("FixedUpdate");
				PhysicsStep();
			}
			CallAll("Update");
			foreach (MonoBehaviour b in Live())
			{
				b.StepCoroutines();
			}
			CallAll("LateUpdate");
			foreach (Object dead in destroyQueue.ToArray())
			{
				GameObject go = dead is Component ? ((Component)dead).gameObject : (GameObject)dead;
				MakePrefab(go);
				go.SetActive(false);
			}
			destroyQueue.Clear();
			Input.anyKeyDown = false;
			if (nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				LoadScene(name);
			}
		}

		internal static void AwakeAll()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.awoken && go.activeInHierarchy && objects.Contains(go))
					{
						b.awoken = true;
						Call(b, "Awake");
					}
				}
			}
		}

		private static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && ((MonoBehaviour)c).awoken)
						{
							live.Add((MonoBehaviour)c);
						}
					}
				}
			}
			return live;
		}

		private static void CallAll(string methodName)
		{
			foreach (MonoBehaviour b in Live())
			{
				if (b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject))
				{
					Call(b, methodName);
				}
			}
		}

		private static void Call(MonoBehaviour b, string methodName)
		{
			System.Reflection.MethodInfo method = Object.FindMethod(b.GetType(), methodName);
			if (method != null)
			{
				Guard(() => method.Invoke(b, null));
			}
		}

		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		internal static bool Guard(Action run)
		{
			try
			{
				run();
				return true;
			}
			catch (Exception e)
			{
				Exception cause = e is System.Reflection.TargetInvocationException ? e.InnerException : e;
				string where = cause.StackTrace == null ? "" : cause.StackTrace.Split('\n')[0].Trim();
				Console.Error.WriteLine("[exception] " + cause.GetType().Name + ": " + cause.Message + " " + where);
				return false;
			}
		}

		/// <summary>
		/// Moves every rigidbody by its forces and gravity, then sends OnTriggerEnter (either side a
		/// trigger) or OnCollisionEnter to both objects once per meeting of two boxes; a solid meeting
		/// pushes the rigidbody back out along the shallower axis.
		/// </summary>
		private static void PhysicsStep()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (Collider c in FindAll<Collider>())
			{
				if (c.enabled && c.gameObject.activeInHierarchy)
				{
					colliders.Add(c);
				}
			}
			HashSet<long> now = new HashSet<long>();
			foreach (Rigidbody body in FindAll<Rigidbody>())
			{
				if (!body.gameObject.activeInHierarchy)
				{
					continue;
				}
				body.Step(FIXED_TIME);
				Collider mine = body.GetComponent<Collider>();
				if (mine == null || !colliders.Contains(mine))
				{
					continue;
				}
				foreach (Collider other in colliders)
				{
					Vector3 depth = mine.Overlap(other);
					if (other == mine || depth.x < 0f || depth.y < 0f || depth.z < 0f)
					{
						continue;
					}
					long key = Math.Min(mine.id, other.id) * 1000000L + Math.Max(mine.id, other.id);
					now.Add(key);
					if (mine.isTrigger || other.isTrigger)
					{
						if (!contacts.Contains(key))
						{
							mine.gameObject.SendMessage("OnTriggerEnter", other);
							other.gameObject.SendMessage("OnTriggerEnter", mine);
						}
						continue;
					}
					if (!contacts.Contains(key))
					{
						mine.gameObject.SendMessage("OnCollisionEnter", new Collision(other.transform));
						other.gameObject.SendMessage("OnCollisionEnter", new Collision(mine.transform));
					}
					body.PushOut(mine, other, depth);
				}
			}
			contacts = now;
		}
	}
}
