/*
 * Holds inspector-assigned ItemType references for weapons and their bullets, reachable through
 * the static Instance set in Awake. Three seconds after Start, it activates WeaponTest if the
 * character's name equals a fixed debug name.
 */
using Opsive.ThirdPersonController;
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class WeaponManager : MonoBehaviour
{
    public static WeaponManager Instance;
    public ItemType Pistol;
    public ItemType Shotgun;
    public ItemType AssaultRifle;
    public ItemType SniperRifle;
    public ItemType RocketLauncher;

    public ItemType Katana;
    public ItemType SlingShot;

    public ItemType PistolBullet;
    public ItemType ShotgunBullet;
    public ItemType AssaultRifleBullet;
    public ItemType SniperRifleBullet;
    public ItemType RocketLauncherBullet;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Invoke finds the method by its string name, so renaming MakeWeaponTeest without updating
        // this string silently stops the call.
        Invoke("MakeWeaponTeest", 3.0f);
    }
    void MakeWeaponTeest()
    {
        if(SystemManager.Instance.m_CharacterStatus.Name == "デバッグモード")
        {
            WeaponTest.SetActive(true);
        }
    }
    bool Loaded;
}
