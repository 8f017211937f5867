/*
 * Skin data asset created from the editor menu, holding an ID, icon, material, cost and unlock
 * flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Skin", menuName = "Create New Skin")]
public class CharacterInfo : ScriptableObject
{
    public int ID;
    public Sprite icon;
    public Material skinMaterial;
    public int cost;
    public bool isPreUnlocked;
    public bool CanADUnLock;
}
