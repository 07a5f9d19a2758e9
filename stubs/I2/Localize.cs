// Stand-in for I2 Localization's Localize component (I2.Loc; not available here): writes its term's
// translation into the UI Text on the same GameObject, again whenever the language changes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        private static readonly List<Localize> live = new List<Localize>();
        private string mTerm;

        public void SetTerm(string primary, string secondary = null)
        {
            mTerm = primary;
            OnLocalize();
        }

        public void OnLocalize()
        {
            string translation = LocalizationManager.GetTermTranslation(mTerm);
            Text text = GetComponent<Text>();
            if (translation != null && text != null) text.text = translation;
        }

        private void OnEnable()
        {
            if (!live.Contains(this)) live.Add(this);
            OnLocalize();
        }

        private void OnDisable() { live.Remove(this); }

        internal static void LocalizeAll()
        {
            foreach (Localize l in live.ToArray())
            {
                if (l == null) live.Remove(l);
                else l.OnLocalize();
            }
        }
    }
}
