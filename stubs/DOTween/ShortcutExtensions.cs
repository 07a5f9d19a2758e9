// Stand-in for DOTween's shortcut extensions (DG.Tweening; not available here): RectTransform anchor
// moves and Text.DOText, as tweens run by the stand-in DOTween.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Uppercase, Lowercase and Custom modes are absent.
    /// </summary>
    public enum ScrambleMode { None = 0, All = 1, Numerals = 4 }

    public static class ShortcutExtensions
    {
        private static readonly System.Random scrambleRandom = new System.Random();

        private static float Move(float from, float to, float p, bool snapping)
        {
            float v = from + (to - from) * p;
            return snapping ? (float)Math.Round(v) : v;
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector2 s = target.anchoredPosition;
                return p => target.anchoredPosition = new Vector2(Move(s.x, endValue.x, p, snapping), Move(s.y, endValue.y, p, snapping));
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.anchoredPosition.x;
                return p => target.anchoredPosition = new Vector2(Move(s, endValue, p, snapping), target.anchoredPosition.y);
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float s = target.anchoredPosition.y;
                return p => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Move(s, endValue, p, snapping));
            });
        }

        // Reveals endValue one character at a time over duration; the characters not yet revealed
        // show the start text, or random characters of the scramble set. Rich text tags aren't parsed.
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            endValue = endValue ?? "";
            // Unlike DOTween, which uses scrambleChars only with the Custom mode, here any
            // non-empty scrambleChars replaces the All or Numerals set.
            string chars = scrambleMode == ScrambleMode.None ? null
                : !string.IsNullOrEmpty(scrambleChars) ? scrambleChars
                : scrambleMode == ScrambleMode.Numerals ? "0123456789" : "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            return new Tweener(target, duration, () =>
            {
                string start = target.text ?? "";
                return p =>
                {
                    int shown = (int)Math.Round(endValue.Length * p);
                    var sb = new StringBuilder(endValue.Substring(0, shown));
                    if (chars != null)
                        for (int i = shown; i < endValue.Length; i++) sb.Append(chars[scrambleRandom.Next(chars.Length)]);
                    else if (start.Length > shown) sb.Append(start, shown, start.Length - shown);
                    target.text = sb.ToString();
                };
            });
        }
    }
}
