/*
 * Turns the player's size, out of maxSize 70, and hitpoints, out of 100, into fractions for the
 * two HUD sliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDManager : MonoBehaviour
{
	public static int maxSize = 70;
	public Slider sizeBar, hpBar;

	public void updateSizeBar (int size)
	{
		// The cast makes size 35 give 0.5 instead of integer 0.
		sizeBar.value = (float)size / maxSize;
	}

	public void updateHPBar (int hitpoints)
	{
		hpBar.value = hitpoints / 100f;
	}
}
