/*
 * Scrolls a UI Text leftward when it holds more than 60 characters, snapping back and waiting 3 s
 * after each pass; shorter text is pinned at x 158. WaitForSomeSeconds picks the mode, RefreshData
 * resets the position first, and Update moves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingTextManager : MonoBehaviour
{
    private RectTransform m_textRectTransform;
	private string sourceText;
    private string tempText;
    private float width;

    public float scrollSpeed = 10f;
    private Vector3 startPosition;
    private bool waitForScroll;

    public bool isScroll;
    private bool isLenghtSort;
    float scrollPosition;
    float scrolX;

    private void Awake()
    {
        width = GetComponent<Text>().preferredWidth;
        m_textRectTransform = GetComponent<RectTransform>();
        startPosition = (Vector3)m_textRectTransform.anchoredPosition;
    }

    public void RefreshData()
    {
        width = GetComponent<Text>().preferredWidth;
        m_textRectTransform = GetComponent<RectTransform>();
        // Back to the start taken in Awake, so a refresh mid-scroll or while pinned keeps the origin.
        m_textRectTransform.anchoredPosition = startPosition;
        scrolX = startPosition.x;
        WaitForSomeSeconds();
    }
    void Update()
    {
        if(isScroll == true){
            width = GetComponent<Text>().preferredWidth;
            m_textRectTransform = GetComponent<RectTransform>();

            // An unset position of 0 starts the scroll at x 158, which also happens after a reset
            // when the start x is 0.
            if(scrolX == 0.0f){
                scrolX = 158.0f;
            }

            // Ends the pass at the text's width past the start; with width 400 and start x 0 it
            // scrolls from 158 to −400.
            if(Mathf.Abs((int)scrolX) >= Mathf.Abs((int)(width - startPosition.x))){
                scrolX = startPosition.x;
                m_textRectTransform.anchoredPosition = new Vector3(startPosition.x, startPosition.y, startPosition.z);
                isScroll = false;

                // Update then stops moving it until the mode check reruns after 3 s.
                Invoke("WaitForSomeSeconds", 3.0f);
            }else{
                scrolX -= Time.deltaTime * scrollSpeed;
                m_textRectTransform.anchoredPosition = new Vector3(scrolX, startPosition.y, startPosition.z);
            }
        }

        if(isLenghtSort == true){
            m_textRectTransform.anchoredPosition = new Vector3(158.0f, startPosition.y, startPosition.z);
        }
    }
    public void WaitForSomeSeconds()
    {
        // Drops a pending rerun so a refresh during the wait does not check twice.
        CancelInvoke("WaitForSomeSeconds");

        if (GetComponent<Text>().text.ToString().Length > 60){
            isScroll = true;
            isLenghtSort = false;
        }
        else
        {
            isLenghtSort = true;
        }
    }
}
