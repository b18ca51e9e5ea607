/*
 * Editor context-menu action that rebuilds this object's children from a text asset: it destroys
 * the existing children, then makes one Text per line, last line first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LoadEndingList : MonoBehaviour {
    [SerializeField]
    private GameObject objText;
    public TextAsset endingList;
	// Use this for initialization
	void Start () {
		
	}
	
    [ContextMenu("LoadEndingListName")]
    void LoadEndingListName()
    {
        int childCount = transform.childCount;
        for(int i = 0;i <childCount;i++)
        {
            // DestroyImmediate removes the child at once, so index 0 always holds the next one.
            DestroyImmediate(transform.GetChild(0).gameObject);
        }

        List<string> names = new List<string>(endingList.text.Split('\n'));
        names.Reverse();
        foreach (string str in names)
        {
            Text temp = Instantiate(objText,transform).GetComponent<Text>();
            temp.transform.localScale = Vector3.one;
            temp.text = str;
        }

    }
}
