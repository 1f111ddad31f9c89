/*
 * Shows or hides three groups of scene objects according to the current LanguageService language
 * name: "English" activates only en, "Chinese" activates only cn, and any other name activates
 * only defaultShow. Start applies the state once and then registers the component in
 * LanguageService.Instance.LocalizeList. Each loop skips null slots, so empty entries in the
 * arrays are tolerated.
 */
using UnityEngine;
using Language;

public class Localize : MonoBehaviour {

    /// <summary>
    /// These objects are shown only when the language name is exactly "Chinese", because the
    /// comparison is case-sensitive.
    /// </summary>
    public GameObject[] cn;
    public GameObject[] en;
    public GameObject[] defaultShow;

    void Start()
    {

        // Runs before registration, so the objects already match the current language when the
        // component is added to the list.
        RefreshState();
        LanguageService.Instance.LocalizeList.Add(this);
    }

    /// <summary>
    /// Can be called repeatedly, because each branch sets every non-null object in all three
    /// groups; the result depends only on the current name, not on earlier calls.
    /// </summary>
    public void RefreshState()
    {
        if (LanguageService.Instance.Language.Name == "English")
        {

            for (int i = 0; i < cn.Length; i++)
            {
                if (cn[i] != null)
                    cn[i].SetActive(false);
            }

            for (int i = 0; i < en.Length; i++)
            {
                if (en[i] != null)
                    en[i].SetActive(true);
            }

            if (defaultShow != null) {
                for (int i = 0; i < defaultShow.Length; i++)
                {
                    if (defaultShow[i] != null)
                        defaultShow[i].SetActive(false);
                }
            }
        }
        else if (LanguageService.Instance.Language.Name == "Chinese")
        {
            for (int i = 0; i < cn.Length; i++)
            {
                if (cn[i] != null)
                    cn[i].SetActive(true);
            }

            for (int i = 0; i < en.Length; i++)
            {
                if (en[i] != null)
                    en[i].SetActive(false);
            }

            if (defaultShow != null) {
                for (int i = 0; i < defaultShow.Length; i++)
                {
                    if (defaultShow[i] != null)
                        defaultShow[i].SetActive(false);
                }
            }
        }
        else {
            for (int i = 0; i < cn.Length; i++)
            {
                if (cn[i] != null)
                    cn[i].SetActive(false);
            }

            for (int i = 0; i < en.Length; i++)
            {
                if (en[i] != null)
                    en[i].SetActive(false);
            }
            // defaultShow objects are only switched on in this branch; English and Chinese
            // switch them off again.
            if (defaultShow != null && defaultShow.Length > 0) {
                for (int i = 0; i < defaultShow.Length; i++)
                {
                    if (defaultShow[i] != null)
                        defaultShow[i].SetActive(true);
                }
            }
        }
    }
}
