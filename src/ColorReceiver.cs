/*
 * Colours this object's SpriteRenderer with a random one of its allowed palette slots whenever
 * setColor is called.
 */
using UnityEngine;

public class ColorReceiver : MonoBehaviour {

	public ColorPalette.ColorSlot[] possibleColors;
	private static System.Random gen = new System.Random();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setColor(ColorPalette palette) {
		SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();

		// possibleColors must be non-empty; Next(Length) picks an index from 0 to Length-1.
		ColorPalette.ColorSlot slot = possibleColors[gen.Next(possibleColors.Length)];

		Color chosenColor = palette.getColor (slot);

		spriteRenderer.color = chosenColor;
		
	}

}
