/*
 * Sets the scene UIRoot's manual height to mHeight whenever this component is enabled, in the
 * editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetHeightOnActive : MonoBehaviour {

    public int mHeight;

	// Use this for initialization
	void Start () {
	}
    void OnEnable()
    {
        UIRoot mRoot = FindObjectOfType(typeof(UIRoot)) as UIRoot;
        mRoot.manualHeight = mHeight;
    }
}
