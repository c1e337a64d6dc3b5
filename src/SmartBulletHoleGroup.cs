/*
 * Serializable record pairing a tag, materials and a bullet-hole object; the constructor sets tag
 * "Everything" and every reference null.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

[Serializable]
public class SmartBulletHoleGroup{
    public string tag;
    public Material material;
    public PhysicMaterial physicMaterial;
    public GameObject bulletHole;

    public SmartBulletHoleGroup(){
        this.tag="Everything";
        this.material=null;
        this.physicMaterial=null;
        this.bulletHole=null;
    }
}
