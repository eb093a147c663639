// Uti's helpers that the plug-in's jobs rest on.
using System.Collections.Generic;
using FhpSLib;
using Landfall.TABS;
using MiddleEarthRing;
using UnityEngine;
using Xunit;
using static MiddleEarthRing.Uti;

/// <summary>
/// Each test reloads the scene through Plugin.Ready. The ID dictionary, however, is static and
/// keeps its entries between tests.
/// </summary>
public class UtiTests
{
    public UtiTests() => Plugin.Ready();

    [Fact]
    public void IDCheckerSkipsOccupiedIDsOfItsOwnTypeAndStartsAtOne()
    {
        // The weapon dictionary may still be null if nothing registered a weapon, so it is created
        // on demand.
        HelpLibrary.m_weapons ??= new Dictionary<DatabaseID, GameObject>();
        HelpLibrary.m_weapons[new DatabaseID(900005)] = new GameObject();
        HelpLibrary.m_weapons[new DatabaseID(900006)] = new GameObject();
        // 900005 and 900006 are taken, so the search steps past both to 900007.
        Assert.Equal(900007, MUTI.IDChecker(AssetType.Weapon, 900005));
        // Only IDs of the same asset type count, so a free Prop ID comes back unchanged.
        Assert.Equal(900005, MUTI.IDChecker(AssetType.Prop, 900005));
        // A start below one is lifted to 1.
        Assert.Equal(1, MUTI.IDChecker(AssetType.Projectile, -4));
    }

    [Fact]
    public void SetTagReplacesTheTagsOfTheFirstCharacterItem()
    {
        var item = new GameObject("Hat");
        var child = new GameObject("Brim");
        child.transform.parent = item.transform;
        var characterItem = child.AddComponent<CharacterItem>();
        characterItem.tags = new List<CharacterItem.Tag> { new CharacterItem.Tag(), new CharacterItem.Tag() };
        // The CharacterItem sits on a child, and SetTag returns the object it was given. Its two
        // old tags are replaced by a single one.
        Assert.Same(item, MUTI.ItemCat.SetTag(item, "Immortal Warlords", CharacterItem.TagType.SubCategory));
        var tag = Assert.Single(characterItem.tags);
        Assert.Equal(("Immortal Warlords", CharacterItem.TagType.SubCategory), (tag.value, tag.tagType));
        var plain = new GameObject("Plain");
        // An object without a CharacterItem comes back unchanged rather than throwing.
        Assert.Same(plain, MUTI.ItemCat.SetTag(plain, "none"));
    }

    [Fact]
    public void PrimitivesShareOneCachedMeshAndKeepColliderOnlyWhenAsked()
    {
        var plain = MUTI.PrimitiveHelper.CreatePrimitive(PrimitiveType.Cube, false);
        Assert.Null(plain.GetComponent<Collider>());
        Assert.NotNull(plain.GetComponent<MeshRenderer>());
        // Every primitive of a type reuses one cached mesh instance.
        Assert.Same(MUTI.PrimitiveHelper.GetPrimitiveMesh(PrimitiveType.Cube), plain.GetComponent<MeshFilter>().sharedMesh);
        Assert.NotNull(MUTI.PrimitiveHelper.CreatePrimitive(PrimitiveType.Cube, true).GetComponent<Collider>());
    }

    [Fact]
    public void InstantiateEmptyKeepsWorldPlacementUnderItsParent()
    {
        var parent = new GameObject("Parent");
        parent.transform.position = new Vector3(1f, 2f, 3f);
        // The parent is unrotated and unscaled, so the local position is the world position minus
        // the parent's: (5,5,5) − (1,2,3) = (4,3,2).
        var empty = MUTI.GameObjectHelper.InstantiateEmpty("Empty", new Vector3(5f, 5f, 5f), Quaternion.Euler(0f, 90f, 0f), parent.transform);
        Assert.Same(parent.transform, empty.transform.parent);
        Assert.Equal(new Vector3(5f, 5f, 5f), empty.transform.position);
        Assert.Equal(new Vector3(4f, 3f, 2f), empty.transform.localPosition);
    }
}
