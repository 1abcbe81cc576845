using UnityEngine;

[ExecuteInEditMode]
public class Setlabeloreintation : MonoBehaviour {
    public UIWidget.Pivot setPivot;
    public bool exec;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // While exec is on, the pivot is re-applied to every child label each frame, in the editor
	    // as well.
	    if (exec)
            {
            UILabel[] labels = GetComponentsInChildren<UILabel>();
            foreach (UILabel lbl in labels)
            {
                lbl.pivot = setPivot;
            }
        }
	}
}
