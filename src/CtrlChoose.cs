/*
 * Keeps a control-type index in PlayerPrefs under "CtrlType", shows the matching yess marker and
 * passes the index to CnControlType.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{

    public GameObject[] yess;

    public int nowChoose = 0;


    public CnControlType crControlUI;



	// Use this for initialization
	void Start ()
    {

        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
	}


    /// <summary>
    /// Activates only the selected marker and, when none is assigned, finds a CnControlType in the
    /// scene. The stored value must be a valid yess index.
    /// </summary>
    void Freash()
    {

        for(int i=0;i< yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        yess[nowChoose].SetActive(true);
        if(crControlUI== null)
        {
            crControlUI = GameObject.FindObjectOfType<CnControlType>();
        }

        crControlUI.ChangeCtrl(PlayerPrefs.GetInt("CtrlType", 0));

    }

    public void Choose1()
    {
        nowChoose = 0;

        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();

    }
    public void Choose2()
    {
        nowChoose = 1;

        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose3()
    {
        nowChoose = 2;

        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void ChooseClicked()
    {
        // Cycles through yess; with three entries, 2 wraps to 0.
        nowChoose = (nowChoose + 1) % yess.Length;

        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
}
