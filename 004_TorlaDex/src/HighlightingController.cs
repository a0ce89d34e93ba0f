using UnityEngine;

public class HighlightingController : MonoBehaviour
{
	protected HighlightableObject ho;

	// Note: HighlightableObject component adds automatically with that script,
	// but we could add it manually in Inspector.
	private void Awake()
	{
		ho = (HighlightableObject)gameObject.AddComponent(typeof(HighlightableObject));
	}

	private void Update()
	{
		// Tab and Q exclude each other within a frame; Z is checked separately, so it can also
		// fire in the same frame.
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			ho.ConstantSwitch();
		}
		else if (Input.GetKeyDown(KeyCode.Q))
		{
			ho.ConstantSwitchImmediate();
		}

		if (Input.GetKeyDown(KeyCode.Z))
		{
			ho.Off();
		}

		// Subclasses hook in here, after the key handling of this frame.
		AfterUpdate();
	}

	protected virtual void AfterUpdate()
	{

	}
}
