/*
 * Draws a fixed four-line text label over the whole screen on every GUI pass; other callbacks do
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class ConTinhDiem : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void OnGUI ()
	{
		GUI.Label (new Rect (0f, 0f, Screen.width, Screen.height), "Here is a block of text\nlalalala\nanother line\nI could do this all day!");
	}

	public virtual void Main ()
	{
	}
}
