/*
 * Widens this object's x scale by how far the screen's aspect exceeds a 480x854 reference. It then
 * rescales tagged scroll panels so their backgrounds cancel that stretch while their first child
 * keeps it. Awake stores the latest instance statically.
 */
using UnityEngine;

public class Jstrech : MonoBehaviour {

    float widthOrigin, heightOrigin;
    float widthTarget, heightTarget;
    float originRatio, targetRatio;

    //--- 기준화율 이상이 화면이 되면 Scale을 비율에 맞게 늘려준다.
    public static Jstrech instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        widthOrigin = 480;
        heightOrigin = 854;

        widthTarget = Screen.width;
        heightTarget = Screen.height;

        originRatio = widthOrigin / heightOrigin;
        targetRatio = widthTarget / heightTarget;

        // Example: on a 960x1280 screen, the target ratio 0.75 against 480/854 ≈ 0.562 multiplies
        // x by about 1.334.
        gameObject.transform.localScale = new Vector3(transform.localScale.x / originRatio * targetRatio, transform.localScale.y, transform.localScale.z);

    	Refresh();
    }

    public void Refresh()
    {
        widthOrigin = 480;
        heightOrigin = 854;

        widthTarget = Screen.width;
        heightTarget = Screen.height;

        originRatio = widthOrigin / heightOrigin;
        targetRatio = widthTarget / heightTarget;

        GameObject[] scrollPanels = GameObject.FindGameObjectsWithTag("UIPanel_scroll");

        for (int i = 0; i < scrollPanels.Length; i++)
        {
            // Only panels still at exactly (1,1,1) are changed, so repeated Refresh calls do not
            // compound the scaling.
            if (scrollPanels[i].transform.localScale == new Vector3(1, 1, 1))
            {
                float x = gameObject.transform.localScale.x;
                //- BG 조절
                scrollPanels[i].transform.localScale = new Vector3(1/x, 1, 1);

                //- Scroll 영역 조절
                GameObject scroll = scrollPanels[i].transform.GetChild(0).gameObject; // Scroll은 항상 첫번째 자식이어햐 함.
                scroll.transform.localScale = new Vector3(x, 1, 1);
            }
        }
    }
}
