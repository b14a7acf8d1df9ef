using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text subclass used only for its base Awake behaviour.
/// </summary>
public class Touchable : Text {

	// Use this for initialization
	protected override void Awake () {

        base.Awake();

    }
}
