/*
 * Types a message into the attached Text one character per delay after a start delay; eight
 * seconds after enabling, it clears the text and hides the parent object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Typer : MonoBehaviour
{
    public string tyoingMessage;


    private Text textComponent;
    public  float statrDelay = 1.5f;
    public  float typingDelay = 0.01f;


    void Awake()
    {
        textComponent = GetComponent<Text>();
    }
    private void OnEnable()
    {
        StartCoroutine(TypeIn());
        StartCoroutine(DisableText());
    }
	
    public IEnumerator TypeIn()
    {
        yield return new WaitForSeconds(statrDelay);
        // Length + 1 passes: the first shows nothing, the last the whole message.
        for (int i = 0;i < tyoingMessage.Length + 1;i++)
        {
            textComponent.text = tyoingMessage.Substring(0, i);
            yield return new WaitForSeconds(typingDelay);
        }
    }

    IEnumerator DisableText()
    {
        yield return new WaitForSeconds(8);
        textComponent.text = string.Empty;
        this.transform.parent.gameObject.SetActive(false);
    }
}
