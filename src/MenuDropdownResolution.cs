using UnityEngine;

public class MenuDropdownResolution : MonoBehaviour
{
    [SerializeField]
    private GameObject PrefabResolutionEntry;

    [SerializeField]
    private GameObject ParentScrollView;

    [SerializeField]
    private GameObject ParentGrid;

    [SerializeField]
    private UILabel LabelCurrentItem;

    private GameObject[] _resolutionEntries;

    private bool _initialized;
    public UISprite SpriteBG;

    // Use this for initialization
	void Awake ()
	{
	    // Starts hidden when the menu loads; another caller must SetActive(true) before the
	    // dropdown appears.
	    gameObject.SetActive(false);
	}

    void OnDestroy()
    {
    }

    public void Hide()
    {
    }
}
