// Stand-in for the asset-store UI library's TweenRotation: turns its transform between two euler angles over a duration.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns its transform from <see cref="from"/> to <see cref="to"/> (euler angles) over
/// <see cref="duration"/> seconds, then disables itself and calls the finish callbacks.
/// It stays disabled until <see cref="PlayForward"/>.
/// </summary>
public class TweenRotation : MonoBehaviour
{
	/// <summary>Euler angles at the start.</summary>
	public Vector3 from;
	/// <summary>Euler angles at the end.</summary>
	public Vector3 to;
	/// <summary>Seconds from start to end.</summary>
	public float duration = 1f;

	private float m_factor;
	private readonly List<Action> m_onFinished = new List<Action>();

	/// <summary>
	/// Adds a callback called each time the tween reaches its end.
	/// </summary>
	public void AddOnFinished(Action callback)
	{
		if (callback != null)
		{
			m_onFinished.Add(callback);
		}
	}

	/// <summary>
	/// Puts the tween back at its start: factor 0, transform at <see cref="from"/>.
	/// </summary>
	public void ResetToBeginning()
	{
		m_factor = 0f;
		transform.localRotation = Quaternion.Euler(from);
	}

	/// <summary>
	/// Starts (or goes on) turning towards <see cref="to"/>.
	/// </summary>
	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		m_factor = duration > 0f ? m_factor + Time.deltaTime / duration : 1f;
		if (m_factor > 1f)
		{
			m_factor = 1f;
		}
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, m_factor));

		if (m_factor >= 1f)
		{
			enabled = false;
			// A callback may add or restart tweens, so a copy is walked.
			foreach (Action callback in m_onFinished.ToArray())
			{
				callback();
			}
		}
	}
}
