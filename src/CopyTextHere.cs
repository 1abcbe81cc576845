using UnityEngine;

/// <summary>
/// Put this script on a UILabel to make the label's text be the same as the target label's text.
/// </summary>

[ExecuteInEditMode]
public class CopyTextHere : MonoBehaviour
{
	public UILabel mLabel;
	public UILabel hisLabel;
	
	void Start ()
	{
		
	}
	
	/// <summary>
	/// Also runs in edit mode; the text is assigned only when it differs.
	/// </summary>
	void Update ()
	{
		if(!mLabel || !hisLabel)
			return;
		if( hisLabel.text != mLabel.text)
			mLabel.text = hisLabel.text;
	}
}
