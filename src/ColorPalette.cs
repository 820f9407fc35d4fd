/*
 * Holds nine colours plus an id that ColorManager matches against; getColor maps a slot to its
 * field.
 */
using UnityEngine;

public class ColorPalette : MonoBehaviour {
	public enum ColorSlot {A, B, C, D, E, F, G, H, I};

	public Color A, B, C, D, E, F, G, H, I;

	public string id;

	public Color getColor(ColorSlot slot) {
		switch (slot) {
		case ColorSlot.A:
			return A;
		case ColorSlot.B:
			return B;
		case ColorSlot.C:
			return C;
		case ColorSlot.D:
			return D;
		case ColorSlot.E:
			return E;
		case ColorSlot.F:
			return F;
		case ColorSlot.G:
			return G;
		case ColorSlot.H:
			return H;
		case ColorSlot.I:
			return I;
		// Only reached by a cast value outside A to I, which falls back to A.
		default:
			return A;
		}
	}

}
