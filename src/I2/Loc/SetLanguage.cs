/*
 * MonoBehaviour that switches LocalizationManager.CurrentLanguage to _Language, but only when the
 * manager reports having that language.
 */
using UnityEngine;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour
	{
		public string _Language;

		void OnClick()
		{
            ApplyLanguage();
		}
        public void ApplyLanguage()
        {
            // An unknown name leaves the current language unchanged.
            if (LocalizationManager.HasLanguage(_Language, true, true))
                LocalizationManager.CurrentLanguage = _Language;
        }
	}
}
