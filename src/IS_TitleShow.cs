using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class IS_TitleShow : MonoBehaviour {

#region Publics.
    public IS_ItemsDatabase database;

    public GameObject graphics;
    public RectTransform graphicsRectTransform;

    public Canvas myCanvas;

    public List<IS_ItemPlace> itemPlaces;

    public Text text_title;
    public Text text_desc;

    public float yLimit; //down to not get off bounds.
    public float xLimit; //down to not get off bounds.
#endregion
#region Privates.
public int visibleIndex = -1; //mouse pointing slot index. not -1 = mouse pointing on slot
#endregion

    void Start(){

    }

    void Update(){

        if(graphics.active){
        FollowMouse();
        FixPosition();
        }

        CheckIfNeedToShow();

        if(IS_MouseLockController.isInGame){ //when no mouse spot to display texttip
            graphics.SetActive(false);
            SetAllNotActive();
        }

    }

    public void SetAllNotActive(){ //each frame updating to false if mouse is not pointing on any itemslot.
        for(int i=0; i<itemPlaces.Count; i++){
            itemPlaces[i].mousePointing = false;
        }
    }

    public void CheckIfNeedToShow(){
        for(int i=0; i<itemPlaces.Count; i++){
            if(itemPlaces[i].mousePointing){ //checking out mouse pointing slot by slot

                //if diffrent place mouse pointing
                if(visibleIndex != i){ //just to stop checking this. text is hidden because of raycasts conflicts each other.
                    graphics.SetActive(false);
                }
                //end

                if(itemPlaces[i].itemID != -1){//found slot with maybe item inside
                    text_title.text = database.items[itemPlaces[i].itemID].title;

                    text_desc.text = database.items[itemPlaces[i].itemID].description;

                    graphics.SetActive(true);

                    visibleIndex = i; //testing future use if needed like only one type or so.
                } else {
                    graphics.SetActive(false);
                }
                return;
            }
        }
        //if it goes to here so mouse is not pointing on any slot and we should hide visible graphics.
        graphics.SetActive(false);
    }

    public void FollowMouse(){

        Vector2 local_pos;
           RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform,Input.mousePosition, myCanvas.worldCamera,out local_pos);

           transform.position = myCanvas.transform.TransformPoint(local_pos);
    }

    public void FixPosition(){

        //building new yLimits, xLimits if screen size changes. Because non fixed screen size. YAAAY
        yLimit = Screen.height/2 - 64;
        xLimit = Screen.width/2 - 256;

        //check From which side crossing the desired limit.
        if(transform.localPosition.x > xLimit){
            //To calm sync in 16pix maybe not needed in the end.
           graphicsRectTransform.anchoredPosition = new Vector3(-32f,graphicsRectTransform.anchoredPosition.y,0f);
        }
        if(transform.localPosition.y > yLimit){
            graphicsRectTransform.anchoredPosition = new Vector3(graphicsRectTransform.anchoredPosition.x,-8f,0f);
        }
        if(transform.localPosition.x < -xLimit){
            graphicsRectTransform.anchoredPosition = new Vector3(32f,graphicsRectTransform.anchoredPosition.y,0f);
        }
        if(transform.localPosition.y < -yLimit){
            graphicsRectTransform.anchoredPosition = new Vector3(graphicsRectTransform.anchoredPosition.x,8f,0f);
        }

    }
}
