using UnityEngine;
using UnityEngine.UI;

public class ShopCanvas : MonoBehaviour
{
    public static ShopCanvas Instance;

    public Text text_Stanima_Shop;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        Set_Stamina(0, 0);
    }

    /// <summary>
    /// type 1 adds value and type 2 subtracts it. Any other type only refreshes the label.
    /// </summary>
    public void Set_Stamina(int type, int value)
    {
        switch (type)
        {
            case 1:
                PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") + value);
                PlayerPrefs.Save();
                break;
            case 2:
                PlayerPrefs.SetInt("Stamina", PlayerPrefs.GetInt("Stamina") - value);
                PlayerPrefs.Save();
                break;
            default:
                break;
        }

        text_Stanima_Shop.text = PlayerPrefs.GetInt("Stamina").ToString();

        // Inside a level the stamina text of the level's canvas follows too.
        if (ManagerCanvas.Instance)
        {
            ManagerCanvas.Instance.Upgrade_Text_Stamina();
        }
    }
}
