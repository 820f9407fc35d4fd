/*
 * On Start and on each recolor call, finds the ColorPalette on this object whose id matches
 * activePalette and passes it to every ColorReceiver in the scene.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{

	private static ColorManager instance;

	public string activePalette;

	/// <summary>
	/// Null until a ColorManager's Start has run; the last one to start wins.
	/// </summary>
	public static ColorManager Instance() {
		return instance;
	}
	
	// Use this for initialization
	void Start () {
        instance = this;
		recolor();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void recolor() {
		ColorPalette palette = getColorPalette(activePalette);

		ColorReceiver[] receivers = GameObject.FindObjectsOfType<ColorReceiver>();
		foreach (ColorReceiver receiver in receivers) {
			receiver.setColor(palette);
		}
	}


	public ColorPalette getColorPalette(string id) {
		ColorPalette[] palettes = GetComponents<ColorPalette>();
		foreach (ColorPalette palette in palettes) {
			if (palette.id == id) {
				return palette;
			}
		}
		return null;
	}
}
