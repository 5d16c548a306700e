/*
 * Defines GameAction steps (moving, spawning, scaling, waiting, animating properties), a camera
 * that draws a texture onto its view and can return a blurred copy, and listeners that turn
 * visibility, animation events, global variable changes and ground raycasts into events or
 * transform updates. Spwan and SetVector3 let an argument read through CheckAndCast overwrite a
 * serialized field, so that value persists to later calls. The property animators build their
 * legacy Animation and clip on first use of anim and replay it on each Do. AnimateProperties and
 * Wait hold isDoing true until their work ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


#region Actions
/// <summary>
/// Transform.Translate with one vector uses Space.Self, so the step follows target's own axes; args
/// are ignored.
/// </summary>
public class Translate : GameAction
{
	public Transform target;
	public Vector3 translation;
	
	public override void Do(params object[] args)
	{
		target.Translate(translation);
	}
}

public class AnimateProperties : GameAction
{
	public Transform root;
	public Property[] properties;
	
	/// <summary>
	/// name is the property path bound on comp's runtime type; the two multipliers stretch the
	/// curve's times and values when the clip is built.
	/// </summary>
	[System.Serializable]
	public class Property
	{
		public string name;
		public UnityEngine.Component comp;
		public AnimationCurve curve;
		public float durationMultiplier                      = 1;
		public float valueMultiplier                         = 1;
	}

	Animation m_anim;
	/// <summary>
	/// Built on first access: finds or adds an Animation on root and adds a clip built from
	/// properties, rescaling each curve in place, so every Property keeps the multiplied keys
	/// afterwards.
	/// </summary>
	Animation anim
	{
		get
		{
			if (m_anim == null)
			{
				m_anim		                                 = root.GetComponent<Animation>();
				if (m_anim == null)
				{
					m_anim	                                 = root.gameObject.AddComponent<Animation>();
					m_anim.hideFlags                         = HideFlags.HideAndDontSave;
				}

				// An existing clip under this name is reused untouched, so curves are built and
				// scaled only when none exists yet.
				AnimationClip clip                           = anim.GetClip("AnimateProperty");
				if (clip == null)
				{
					clip                                     = new AnimationClip();
					clip.legacy                              = true;

					foreach(Property _property in properties)
					{
						// The floor keeps the tangent division below from dividing by zero or
						// flipping sign; a multiplier of -2 becomes 0.001.
						_property.durationMultiplier         = Mathf.Max(0.001f, _property.durationMultiplier);
						Keyframe[] _keys                     = _property.curve.keys;
						// Stretching time by k and values by v multiplies slopes by v / k. With
						// multipliers of 2, a key at 0.5 moves to 1.0 and a tangent of 4 stays 4.
						for(int i = 0; i < _keys.Length; i++)
						{
							_keys[i].value                  *= _property.valueMultiplier;
							_keys[i].time                   *= _property.durationMultiplier;
							_keys[i].inTangent              *= _property.valueMultiplier / _property.durationMultiplier;
							_keys[i].outTangent             *= _property.valueMultiplier / _property.durationMultiplier;
						}
						_property.curve.keys                 = _keys;

						// Paths are relative to root: a returned 'Root/Arm/Hand' loses root's name
						// and then the leading slash to become 'Arm/Hand', and a component on root
						// itself gets the empty path.
						string path                          = _property.comp.transform.GetPathInHierarchy("/", root).Replace(root.name, string.Empty);
						if (path.Length > 0 && path[0] == '/')
						{
							path                             = path.Remove(0, 1);
						}

						clip.SetCurve(path, _property.comp.GetType(), _property.name, _property.curve);
					}
					m_anim.AddClip(clip, "AnimateProperty");
				}
			}
			return m_anim;
		}
	}
	
	/// <summary>
	/// The !isPlaying poll is set up inside the WaitForNextFrame callback, so it starts after the
	/// frame in which Play is called.
	/// </summary>
	public override void Do (params object[] args)
	{
		isDoing                                              = true;
		anim.Play("AnimateProperty");
		this.StopAndStartCoroutine(
			CoroutineUtility.WaitForNextFrame(() => 
			{
				this.StopAndStartCoroutine(
					CoroutineUtility.WaitFor(() => { return !anim.isPlaying; }, () => 
					{
						isDoing                                  = false;
					})
				);
			})
		);

	}
}

public class Spwan : GameAction {
	public Transform prefab;

    public enum Option
    {
        WorldSpace,
        LocalSpace
    }

    public Option option = Option.LocalSpace;

	[OptionItem("option", (int)Option.WorldSpace)]
	public Vector3 worldSpacePosition;

	[OptionItem("option", (int)Option.LocalSpace)]
	public Vector3 localSpaceOffset;
	
	public override void Do(params object[] args)
	{
		// An accepted Vector3 overwrites the field the option selects, so it also applies to later
		// calls made without arguments.
		args.CheckAndCast<Vector3>((pos) => 
		                           {
			if (option == Option.WorldSpace) worldSpacePosition = pos;
			if (option == Option.LocalSpace) localSpaceOffset = pos;
        });

		if (option == Option.WorldSpace) prefab.Spawn(worldSpacePosition, Quaternion.identity);
		// The offset is added along world axes and is not rotated: (0,0,1) spawns one unit along
		// world z whichever way this object faces.
		if (option == Option.LocalSpace) prefab.Spawn(transform.position + localSpaceOffset, transform.rotation);
	}
}

/// <summary>
/// Pushes a Vector3 through OnSetValue, whole or one axis at a time; the other axes come from
/// valueGetter, so option Y with y = 5 over a current (1,2,3) gives (1,5,3).
/// </summary>
public abstract class SetVector3 : GameAction
{
	public enum Option
	{
		XYZ,
		X,
		Y,
		Z
	}

	public Option option;

	[OptionItem("option", (int)Option.XYZ)]
	public Vector3 value;

	[OptionItem("option", (int)Option.X)]
	public float x;

	[OptionItem("option", (int)Option.Y)]
	public float y;

	[OptionItem("option", (int)Option.Z)]
	public float z;

	protected abstract Vector3 valueGetter { get; }
	protected abstract void OnSetValue(Vector3 value);

	/// <summary>
	/// A float is stored only under X, Y or Z and a Vector3 only under XYZ; any other pairing
	/// stores nothing and the serialized field is used.
	/// </summary>
	public override void Do(params object[] args)
	{
		args.CheckAndCast<float>((v) => 
		{
			if (option == Option.X) x = v;
			if (option == Option.Y) y = v;
			if (option == Option.Z) z = v;
			Do();
		});

		args.CheckAndCast<Vector3>((v) => 
		                           {
			if (option == Option.XYZ) value = v;
			Do();
        });

		if (option == Option.XYZ) OnSetValue(value);
		if (option == Option.X) OnSetValue(new Vector3(x, valueGetter.y, valueGetter.z));
		if (option == Option.Y) OnSetValue(new Vector3(valueGetter.x, y, valueGetter.z));
		if (option == Option.Z) OnSetValue(new Vector3(valueGetter.x, valueGetter.y, z));
	}
}

/// <summary>
/// Sets a Vector3 property on comp through a legacy clip whose curves for propertyName.x, .y and .z
/// each hold one key and are therefore constant.
/// </summary>
public class SetPropertyVector3 : GameAction
{
	public Component comp;
	public string propertyName;
	[SerializeField]
	private Vector3 m_value;
	public virtual Vector3 value
	{
		get { return m_value; }
	}

	AnimationCurve curveX = new AnimationCurve();
	AnimationCurve curveY = new AnimationCurve();
	AnimationCurve curveZ = new AnimationCurve();
	
	AnimationClip clip;
	Animation m_anim;
	System.Type type;
	
	/// <summary>
	/// Finds or adds an Animation on comp's object, registers an empty clip under its name and
	/// caches comp's runtime type for SetCurve.
	/// </summary>
	Animation anim
	{
		get
		{
			if (m_anim == null)
			{
				m_anim		                                 = comp.GetComponent<Animation>();
				if (m_anim == null)
				{
					m_anim	                                 = comp.gameObject.AddComponent<Animation>();
					m_anim.hideFlags                         = HideFlags.HideInHierarchy;
				}
				clip                                 = anim.GetClip("SetPropertyFloat");
				if (clip == null)
				{
					clip                                     = new AnimationClip();
					clip.legacy                              = true;
					m_anim.AddClip(clip, "SetPropertyFloat");
				}
				type                                         = comp.GetType();
			}
			return m_anim;
		}
	}
	
	public override void Do (params object[] args)
	{
		curveX.keys                                          = new Keyframe[]{ new Keyframe {
				value                                        = value.x
			}};
		curveY.keys                                          = new Keyframe[]{ new Keyframe {
				value                                        = value.y
			}};
		curveZ.keys                                          = new Keyframe[]{ new Keyframe {
				value                                        = value.z
			}};
		
		// Reading anim runs its getter, which sets type; without this the first call would pass
		// SetCurve a null type.
		clip                                                 = anim.GetClip("SetPropertyFloat");
		
		clip.SetCurve(string.Empty, type, propertyName + ".x", curveX);
		clip.SetCurve(string.Empty, type, propertyName + ".y", curveY);
		clip.SetCurve(string.Empty, type, propertyName + ".z", curveZ);
		
		anim.Play("SetPropertyFloat");
	}
}

/// <summary>
/// Each read draws every axis between the serialized value and maxValue, e.g. (0,0,0) to (1,2,3)
/// gives y in 0..2.
/// </summary>
public class SetPropertyVector3Random : SetPropertyVector3
{
	public Vector3 maxValue;

	public override Vector3 value
	{
		get
		{
			return new Vector3(
				UnityEngine.Random.Range(base.value.x, maxValue.x),
				UnityEngine.Random.Range(base.value.y, maxValue.y),
				UnityEngine.Random.Range(base.value.z, maxValue.z)
				);
		}
	}
}


public class SetTransformSize : GameAction
{
	[SerializeField]
	float m_size;
	public float size
	{
		get
		{
			return m_size;
		}
		set
		{
			m_size = value;
		}
	}
	public Transform target;

	public override void Do(params object[] args)
	{
		target.localScale = new Vector3(size, size, size);
	}
}

/// <summary>
/// The handler is kept in a field so OnDestroy removes the same delegate Awake added.
/// </summary>
public class SetTextOnGlocalVariableChanged : MonoBehaviour {
	public string key;
	public UnityEngine.UI.Text text;
	System.Action<string, object> m_onValueChanged;

	void Awake()
	{
		Singleton<GlobalVariableManager>.Instance.onValueChanged += m_onValueChanged = (key, value) => 
			{
				if (key == this.key) 
				{
					text.text = value.ToString();
				}
			};
	}

	void OnDestroy()
	{
		if (Singleton<GlobalVariableManager>.Instance != null)
			Singleton<GlobalVariableManager>.Instance.onValueChanged -= m_onValueChanged;
	}
}

/// <summary>
/// Only boxed floats apply: a boxed int or double fails the is float test and is ignored.
/// </summary>
public class SetTransformSizeOnGlobalVariableChanged : MonoBehaviour
{
	public Transform target;
	public string key;
	System.Action<string, object> m_onValueChanged;

	void Awake()
	{
		Singleton<GlobalVariableManager>.Instance.onValueChanged += m_onValueChanged = (key, value) => 
			{
				if (key == this.key && value is float)
				{
					float val = (float)value;
					target.localScale = new Vector3(val, val, val);
				}
			};
	}

	void OnDestroy()
	{
		if (Singleton<GlobalVariableManager>.Instance != null)
			Singleton<GlobalVariableManager>.Instance.onValueChanged -= m_onValueChanged;
	}
}

/// <summary>
/// StartCoroutine runs the coroutine up to its first yield at once, so isDoing is already true when
/// Do returns; WaitForSeconds counts scaled time.
/// </summary>
public class Wait : GameAction
{
	public float time = 1;

	public override void Do(params object[] args)
	{
		StartCoroutine(WaitCoroutine(time));
	}

	IEnumerator WaitCoroutine(float time)
	{
		isDoing = true;
		yield return new WaitForSeconds(time);
		isDoing = false;
	}

	/// <summary>
	/// Stopping every coroutine on this component keeps a pending wait from resetting isDoing
	/// later.
	/// </summary>
	public override void StopDoing()
	{
		isDoing = false;
		StopAllCoroutines();
	}
}
#endregion

#region Rendering
/// <summary>
/// After the camera renders, OnPostRender draws target on a quad tinted by the material's _Color,
/// and the Blur effect runs whenever blurSize is above zero. Blur renders this once into a
/// temporary texture the size of the source and returns it.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(UnityStandardAssets.ImageEffects.Blur))]
public class TextureEffector : MonoBehaviour
{
	static TextureEffector m_instance;
	public static TextureEffector instance
	{
		get
		{
			if (m_instance == null)
				m_instance                                   = GameObject.FindObjectOfType<TextureEffector>();
			if (m_instance == null)
				m_instance                                   = TextureEffector.Create();
			return m_instance;
		}
	}

	/// <summary>
	/// The given settings are swapped in, rendered once and restored, so values set in the
	/// Inspector survive the call.
	/// </summary>
	public RenderTexture Blur(Texture target, float blurSize)
	{
		var cachedTarget                                     = this.target;
		var cachedBlurSize                                   = this.blurSize;

		this.target                                          = target;
		this.blurSize                                        = blurSize;
		this.Apply();

		// Taken off the camera before a previous target is restored, so the setter neither
		// releases it nor hands out a fresh texture in its place.
		var rendered                                         = result;
		if (cachedTarget != null)
			cam.targetTexture                                = null;
		this.target                                          = cachedTarget;
		this.blurSize                                        = cachedBlurSize;
        return rendered;
	}

	[SerializeField]
	Texture m_target;
	/// <summary>
	/// A texture turns rendering on and swaps the camera's temporary target for a new one of its
	/// width and height; null turns rendering off and leaves the camera's target as it is.
	/// </summary>
	Texture target
	{
		get
		{
			return m_target;
		}
		set
		{
			m_target                                         = value;
			mat.mainTexture                                  = value;

			renderable                                       = m_target != null;
			if (value != null)
			{
				if (cam.targetTexture != null)
				{
					RenderTexture.ReleaseTemporary(cam.targetTexture);
				}
				cam.targetTexture                            = RenderTexture.GetTemporary(value.width, value.height);
			}
		}
	}

	RenderTexture result
	{
		get
		{
			return cam.targetTexture;
		}
	}

	[SerializeField]
	Material mat;

	[SerializeField]
	[Range(0f, 1f)]
	float m_blurSize;
	/// <summary>
	/// Clamped to 0..1, so 0.3 gives a spread of 0.6; zero disables the Blur component.
	/// </summary>
	float blurSize
	{
		get
		{
			return m_blurSize;
		}
		set
		{
			m_blurSize                                       = Mathf.Clamp01(value);
			blur.blurSpread                                  = m_blurSize * 2;
			blur.enabled                                     = m_blurSize != 0;
		}
	}

	[SerializeField]
	Color m_color                                            = Color.white;
	/// <summary>
	/// Alpha 0 turns rendering off; target and color both write renderable, so whichever setter ran
	/// last decides it.
	/// </summary>
	Color color
	{
		get
		{
			return m_color;
		}
		set
		{
			m_color                                          = value;
			mat.SetColor("_Color", m_color);
			renderable                                       = m_color.a != 0;
		}
	}

	[SerializeField]
	bool m_renderable;
	bool renderable
	{
		get
		{
			return m_renderable;
		}
		set
		{
			m_renderable                                     = value;
			cam.enabled                                      = value;
		}
	}

	Transform m_tsm;
	Transform tsm
	{
		get
		{
			return m_tsm != null ? m_tsm : m_tsm =  transform;
		}
	}

	Camera cam;
	UnityStandardAssets.ImageEffects.Blur blur;

	public static TextureEffector Create(Transform parent = null)
	{
		TextureEffector _effector                            = (TextureEffector)Instantiate(Resources.Load("TextureEffector", typeof(TextureEffector)));
		if (parent != null)
		{
			_effector.transform.parent                       = parent;
			_effector.transform.localPosition                = Vector3.zero;
			_effector.transform.localScale                   = Vector3.one;
			_effector.transform.localEulerAngles             = Vector3.zero;
		}
		return _effector;
	}

	void Awake()
	{
		mat                                                  = new Material(Shader.Find("Sprites/Default"));
		cam                                                  = GetComponent<Camera>();
		blur                                                 = GetComponent<UnityStandardAssets.ImageEffects.Blur>();
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// LoadOrtho maps 0..1 to the view; the matrix halves the -1..1 quad and shifts it by 0.5, so
	/// with zero local position and unit scale (-1,-1) lands at (0,0) and (1,1) at (1,1), filling
	/// the view.
	/// </summary>
	void OnPostRender ()
	{
		if (!renderable)
			return;

		GL.PushMatrix();
		GL.LoadOrtho();
		var matrix                                           = Matrix4x4.TRS(tsm.localPosition + Vector3.one * 0.5f, tsm.localRotation, tsm.localScale * 0.5f);
		GL.MultMatrix(matrix);
		mat.SetPass(0);
		GL.Begin(GL.QUADS);
		GL.TexCoord2(0, 1);
		GL.Vertex3(-1, 1, 0.1f);
		GL.TexCoord2(1, 1);
		GL.Vertex3(1, 1, 0.1f);
		GL.TexCoord2(1, 0);
		GL.Vertex3(1, -1, 0.1f);
		GL.TexCoord2(0, 0);
		GL.Vertex3(-1, -1, 0.1f);
		GL.End();
		GL.PopMatrix();

	}
	void Apply()
	{
		cam.Render();
	}
}
#endregion

#region Interaction
/// <summary>
/// Unity's visibility callbacks need a Renderer on this object. While invisible the delayed event
/// fires every frame with the seconds elapsed so far, about 30 times in the first half second at 60
/// fps.
/// </summary>
public class VisibilityListenerObsoleted : MonoBehaviour, IEventHandler
{
	public GameEvent onBecameVisible = new GameEvent("onBecameVisible");
	public GameEvent onBecameInvisible = new GameEvent("onBecameInvisible");
	public GameEvent onBecameInvisibleAfterAFewSeconds = new GameEvent("onBecameInvisibleAfterAFewSeconds", "float seconds");

	public GameEvent[] GetEvents()
	{
		return new GameEvent[] { onBecameVisible, onBecameInvisible, onBecameInvisibleAfterAFewSeconds };
	}

	bool isInvisible;
	float invisibleTimer;

	void OnBecameVisible()
	{
		isInvisible = false;
		invisibleTimer = 0;
		onBecameVisible.Invoke();
	}

	void OnBecameInvisible()
	{
		isInvisible = true;
		onBecameInvisible.Invoke();
	}

	/// <summary>
	/// isInvisible stays set, so after re-enabling the count restarts from zero.
	/// </summary>
	void OnDisable()
	{
		invisibleTimer = 0;
	}

	void Update()
	{
		if (isInvisible)
		{
			invisibleTimer += Time.deltaTime;
			onBecameInvisibleAfterAFewSeconds.Invoke(invisibleTimer);
		}
	}
}

/// <summary>
/// Animation events can call OnEventReceived by name; the empty default delegate lets it run before
/// anything subscribes.
/// </summary>
public class AnimationEventListener : MonoBehaviour
{
	public Action<string> onEventReceived                    = (x) => { };
	public void OnEventReceived(string eventID)
	{
		onEventReceived(eventID);
	}
}

/// <summary>
/// On a downward hit in the Environment layer the plane sits 0.01 above the hit point, e.g. a
/// parent at y 5 over ground at 2 puts it at 2.01, with its forward axis along the surface normal;
/// a miss scales it to zero.
/// </summary>
public class ShadowPlane : MonoBehaviour
{
	public Transform caster;
	Transform tsm;
	Vector3 initialScale;
	LayerMask envLayerMask;

	void Awake()
	{
		tsm                                                  = transform;
		initialScale                                         = tsm.localScale;
		envLayerMask                                         = 1 << LayerMask.NameToLayer("Environment");
	}

	void Update()
	{
		RaycastHit hit;
		if (Physics.Raycast(tsm.parent.position, Vector3.down, out hit, Mathf.Infinity, envLayerMask))
		{
			tsm.localScale                                   = initialScale;
			Vector3 pos                                      = tsm.parent.position;
			pos.y                                            = hit.point.y + 0.01f;
			tsm.position                                     = pos;
			tsm.rotation                                     = Quaternion.LookRotation(hit.normal);
		}
		else
		{
			tsm.localScale                                   = Vector3.zero;
		}
	}
}
#endregion
