/*
 * Shows the numbers of an addition exercise, either as one image or as three slots in which
 * unknown slots show a placeholder sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NumAdd : MonoBehaviour {

    public Image numImg;

    public GameObject addPanel;
    public Image num1Img;
    public Image num2Img;
    public Image num3Img;

    public Sprite unKnown;
    public List<Sprite> spriteList;
    
	void Start () {
		
	}

	void Update () {
		
	}

    public void HideNum(){
        numImg.gameObject.SetActive(false);
        addPanel.SetActive(false);
    }

    /// <summary>
    /// Numbers are 1-based indexes into spriteList, so 3 shows spriteList[2]. Type0 shows only
    /// numList[0]. Type1 shows the first two numbers and hides the third. Type2 hides the first two
    /// and shows numList[2], so it needs at least three entries.
    /// </summary>
    public void SetNumInfo(List<int> numList,NumType type){
        switch(type){
            case NumType.Type0:
                numImg.gameObject.SetActive(true);
                numImg.sprite = spriteList[numList[0]-1];
                break;
            case NumType.Type1:
                num1Img.sprite = spriteList[numList[0]-1];
                num2Img.sprite = spriteList[numList[1]-1];
                num3Img.sprite = unKnown;
                addPanel.SetActive(true);
                break;
            case NumType.Type2:
                num1Img.sprite = unKnown;
                num2Img.sprite = unKnown;
                num3Img.sprite = spriteList[numList[2]-1];
                addPanel.SetActive(true);
                break;
        }
        // All three slots are resized even for Type0, where they keep their previous sprites.
        num1Img.SetNativeSize();
        num2Img.SetNativeSize();
        num3Img.SetNativeSize();
    }
}
