/*
 * Shows a loading screen while scene 18-11 loads in the background. Start launches the LoadLevel
 * coroutine and swaps the image sprite for language 1, and OnGUI grows the p2 bar from the load
 * progress until loading ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class preloader : MonoBehaviour
{
    public AsyncOperation async = null;    
    public bool isLoading = false;
    string k;
	float y1;
	float stime;
	bool isCalc;
    void Start()
    {
		isLoading=true;
		stime=Time.time;
        StartCoroutine("LoadLevel");  
		if(Global.LANGUAGE==1){ GameObject.Find("Image").GetComponent<Image>().sprite=Resources.Load<Sprite>("i/1024ru");  }
    }

    void Update()
    {
        
    }

    void OnGUI()
    {
        if(async != null)
        {
            if(isLoading == true)
			{
				// The bar's right anchor moves from 0.46 at zero progress to 0.96 at full
				// progress; half progress puts it at 0.71.
				GameObject.Find("p2").GetComponent<RectTransform>().anchorMax=new Vector2(0.46f+async.progress/2,0.236f);
				GameObject.Find("p2").GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,0);
   				GameObject.Find("p2").GetComponent<RectTransform>().offsetMax=new Vector2(0,0);
   				GameObject.Find("p2").GetComponent<RectTransform>().offsetMin=new Vector2(0,0);
			}
			if(async.progress*100 > 50f && !isCalc)
			{
				isCalc=true;
			}
        }
    }

    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync("18-11");
        while (!async.isDone)
		{
            yield return null;
		}
        
        isLoading = false;
		yield return async;
    }
}
