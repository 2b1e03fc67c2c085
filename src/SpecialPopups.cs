/*
 * Single-offer purchase popup whose kind is chosen in the inspector. When enabled it shows the
 * price stored in PlayerPrefs under the matching AdsManager product id, or "BUY" if none is
 * stored. The guns and levels offers go through ExternalInterfaceHandler with OnExternalCallBack,
 * which updates the open selection screen and closes the popup. The discount offer calls Purchaser
 * directly with product index 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialPopups : MonoBehaviour 
{
	enum PopType
	{
		UnlockAllGuns,
		UnlockAllLevels,
		DiscountPopup
	}

	[SerializeField]
	private PopType PopupType;

	[SerializeField]
	private Text PriceText;

	void OnEnable()
	{
        SetPopupDetails();
	 }

   void SetPopupDetails()
	{
		switch(PopupType)
		{
		case PopType.UnlockAllGuns:
            // Product index 1 is guns, 0 is levels and 2 is the discount, matching the index
            // passed to BuyProductID below.
            PriceText.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[1].id, "BUY");
			break;
		case PopType.UnlockAllLevels: 
            PriceText.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[0].id, "BUY");
		break;
		case PopType.DiscountPopup:
            PriceText.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[2].id, "BUY");
		break;
		}
	}

	public void BuyProduct()
	{
		switch(PopupType)
		{
		case PopType.UnlockAllGuns:
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllUpgrades, OnExternalCallBack);
			break;
		case PopType.UnlockAllLevels: 
			if(ExternalInterfaceHandler.Instance)
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, OnExternalCallBack);
			break;
		case PopType.DiscountPopup:
			Purchaser.Instance.BuyProductID (2);
			break;
		}
	}

	public void OnExternalCallBack(eBUTTON_CALL_STATE mBtnState)
	{
		switch(mBtnState)
		{
		case eBUTTON_CALL_STATE.UnlockAllUpgrades:
			if(GunSelectionHandler.Instance)
			{
                GunSelectionHandler.Instance.UnlockAllGunbutton();
			    GunSelectionHandler.Instance.CheckForUnlockAllButton();
			}
			// The popup closes even when no gun selection handler is present to update.
			this.gameObject.SetActive(false);
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevels: 
			if(LevelSelectionHandler.Instance)
			{
				LevelSelectionHandler.Instance.UnlockAllLevelsSuccess();
			}
			// Same as above: the popup closes even if LevelSelectionHandler is absent. Other
			// states leave it open.
			this.gameObject.SetActive(false);
			break;
		}
	}
}
