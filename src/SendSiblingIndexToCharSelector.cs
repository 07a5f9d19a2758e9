/*
 * Reports the parent's sibling index to CharacterSelection as the clicked avatar.
 */
using UnityEngine;

public class SendSiblingIndexToCharSelector : MonoBehaviour
{
    public void SendIndex()
    {
        CharacterSelection.instance.AvatarClicked(transform.parent.GetSiblingIndex());
    }
}
