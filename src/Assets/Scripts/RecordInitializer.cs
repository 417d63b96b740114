/*
 * Writes NaN for each level index that has no saved best time in PlayerPrefs, so later reads find
 * the "no record" marker.
 */
using UnityEngine;

public class RecordInitializer : MonoBehaviour {

	
	void Start () {
		for(int i = 0;i < Application.levelCount;++i)
		{
			string index = i.ToString();
			if(!PlayerPrefs.HasKey(index))
			{
				PlayerPrefs.SetFloat(index,float.NaN);
			}
		}
	}

}
