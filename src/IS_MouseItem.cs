using UnityEngine;
using UnityEngine.UI;

public class IS_MouseItem : MonoBehaviour {

#region Publics.
    public Image image;
    public IS_ItemsDatabase database;

    public RectTransform rectTransform;
    public Canvas myCanvas;

    public int itemID = -1;

    public GameObject graphics; //item graphics so it will not collide with this GO object.
    public Transform graphicsTransform;

    public float yLimit; //down to not get off bounds.
    public float xLimit; //down to not get off bounds.
    #endregion

    void Start(){
        GetTexture();
        graphics.SetActive(false);
    }

    void Update(){
        if(itemID!= -1){
        FollowMouse();
        FixPosition();
        }
    }

    public void GetItem(int local_itemID){
        itemID = local_itemID;
        GetTexture();
    }

    public void GetTexture(){
        if(itemID == -1){ //if empty.
            image.sprite = database.emptyTexture;
            graphics.SetActive(false);

        }else{

            graphics.SetActive(true);

            image.sprite = database.items[itemID].texture;
        }
    }

    public void FollowMouse(){
        Vector2 local_pos;
           RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform,Input.mousePosition, myCanvas.worldCamera,out local_pos);

           transform.position = myCanvas.transform.TransformPoint(local_pos);
    }

    public void FixPosition(){

        //building new yLimits, xLimits if screen size changes. Because non fixed screen size. YAAAY
        yLimit = Screen.height/2 - 48;
        xLimit = Screen.width/2 - 48;

        //check From which side crossing the desired limit.
        if(transform.localPosition.x > xLimit){
            //To calm sync in 16pix maybe not needed in the end.
            graphicsTransform.localPosition = new Vector3(-16f,graphicsTransform.localPosition.y,0f);
        }
        if(transform.localPosition.y > yLimit){
            graphicsTransform.localPosition = new Vector3(graphicsTransform.localPosition.x,-16f,0f);
        }
        if(transform.localPosition.x < -xLimit){
            graphicsTransform.localPosition = new Vector3(16f,graphicsTransform.localPosition.y,0f);
        }
        if(transform.localPosition.y < -yLimit){
            graphicsTransform.localPosition = new Vector3(graphicsTransform.localPosition.x,16f,0f);
        }

    }

    public void DropItem(){
        Transform itemDropPosition = GameObject.Find("ItemDropPosition").transform;

        if(itemID!= -1){
            Instantiate(database.items[itemID].itemPrefab, itemDropPosition.position,itemDropPosition.rotation);

            FindObjectOfType<GameStatistics>().itemsDropped++;
        }
        GetItem(-1); //Getting empty texture on the slot.
    }

}
