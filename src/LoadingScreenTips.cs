/*
 * Shows one gameplay tip, chosen at random, in the Text component on the same GameObject. The tip
 * is picked once, when the object starts, and it does not change after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenTips : MonoBehaviour {

    Text tipText;
    /// <summary>
    /// The array has exactly 15 slots, and Start fills each one. Adding a tip means growing this
    /// size and assigning the new index.
    /// </summary>
    string[] tipString = new string[15];

    // Use this for initialization
    void Start () {
        // A Text component must be on this same object, because the chosen tip is written into it
        // at the end of Start.
        tipText = GetComponent<Text>();

        tipString[0] = "Your shield will regenerate slower while you shoot.";
        tipString[1] = "If you get hit once without shields, you lose.";
        tipString[2] = "The bar underneath your shield shows you when it regenerates.";
        tipString[3] = "The armour power-up will block one instance of damage, no matter the amount.";
        tipString[4] = "The weapon power-up is different for each weapon.";
        tipString[5] = "The damage power-up doubles your damage.";
        tipString[6] = "The health power-up increases the maximum amount your shield can regenerate.";
        tipString[7] = "The score power-up doubles your score.";
        tipString[8] = "The dash ability can be used both offensively and defensively.";
        tipString[9] = "Crashing into enemies is a valid strategy, but a risky one.";
        tipString[10] = "Dashing into enemies inflicts less damage than regular crashing.";
        tipString[11] = "The environment expands in size each wave.";
        tipString[12] = "The weapon power-up for the blaster gives you triple shot.";
        tipString[13] = "The weapon power-up for the laser locks onto enemies.";
        tipString[14] = "The laser will do more damage the longer you keep it on an enemy.";

        // The integer overload of Random.Range excludes its upper bound. With Length 15, the index
        // runs from 0 to 14, so any tip can be chosen.
        tipText.text = tipString[Random.Range(0, tipString.Length)];
    }
}
