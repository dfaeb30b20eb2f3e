using UnityEngine;

/// <summary>
/// Base of the scripts that work on their own transform, which is cached on Awake.
/// </summary>
public class BaseObject : MonoBehaviour
{
	private Transform cachetransform;

	protected virtual void Awake()
	{
		cachetransform = transform;
	}

	public Vector3 LocalScale
	{
		get { return cachetransform.localScale; }
		set { cachetransform.localScale = value; }
	}
}
