/*
 * Checks that one Fish_Controller swims its fish between the two ends of its iTween path, playing
 * a different clip in each direction. A tap sends a single fish_get message, and no further catch
 * is possible until a fish_wait naming the fish's type re-arms it. The test records the caught
 * messages and reads two private FishObject fields by reflection.
 */
using System.Collections.Generic;
using System.Reflection;
using DragonBones;
using UnityEngine;
using Xunit;

/// <summary>The fish.</summary>
public class FishTests : SceneTest
{
    /// <summary>
    /// Reads a private instance field by name, so the test can check what a caught message carries.
    /// </summary>
    static object Field(FishObject fish, string name)
    {
        return typeof(FishObject).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fish);
    }

    [Fact]
    public void FishSwimsBackAndForthAndIsCaughtOnceUntilItWaits()
    {
        MainCamera();
        Vector3 a = new Vector3(-6, 0, 0), b = new Vector3(6, 1, 0);
        // All eight paths share the same nodes, so whichever path the controller takes, its ends
        // are a and b.
        for (int i = 1; i <= 8; i++)
        {
            iTweenPath path = Obj("fish_path_" + i).AddComponent<iTweenPath>();
            path.pathName = "fish_path_" + i;
            path.nodes.AddRange(new[] { a, new Vector3(0, 2, 0), b });
        }
        GameObject fish = Obj("fish_1");
        fish.AddComponent<BoxCollider2D>();
        UnityArmatureComponent body = Armature("fish", 0, 0, fish.transform).GetComponent<UnityArmatureComponent>();
        Fish_Controller control = fish.AddComponent<Fish_Controller>();
        control._name = "fish_1";
        control._fishType = Fish_Controller.HAIMA;
        List<FishObject> caught = new List<FishObject>();
        Callback<FishObject> listener = caught.Add;
        Messenger<FishObject>.AddListener("fish_get", listener);
        try
        {
            // Forward passes play clip 1 from b to a; the way back plays clip 4 from a to b.
            Assert.True(EngineHost.RunUntil(() => body.animation.lastAnimationName != "", 10));
            string first = body.animation.lastAnimationName;
            Vector3 from = first == "1" ? b : a, to = first == "1" ? a : b;
            Assert.Equal(from, fish.transform.position);
            Assert.True(EngineHost.RunUntil(() => body.animation.lastAnimationName != first, 40));
            Assert.Equal(to, fish.transform.position);

            // Twelve more seconds puts the fish mid-swim, away from the end it reached.
            EngineHost.Run(12);
            Assert.NotEqual(to, fish.transform.position);
            EngineHost.Tap(fish);
            Assert.Single(caught);
            Assert.Same(fish, Field(caught[0], "_fish"));
            Assert.Equal(Fish_Controller.HAIMA, Field(caught[0], "_type"));

            // Enabling fishing alone does not allow a second catch, nor does a wait for another
            // type; only fish_wait with HAIMA does.
            CommonData.isFishingEnable = true;
            EngineHost.Tap(fish);
            Messenger<int>.Broadcast("fish_wait", Fish_Controller.PANGXIE);
            EngineHost.Tap(fish);
            Assert.Single(caught);
            Messenger<int>.Broadcast("fish_wait", Fish_Controller.HAIMA);
            EngineHost.Tap(fish);
            Assert.Equal(2, caught.Count);
        }
        finally
        {
            Messenger<FishObject>.RemoveListener("fish_get", listener);
            // CommonData is static, so the flag is left true for later tests even if an assertion
            // fails.
            CommonData.isFishingEnable = true;
        }
        NoErrors();
    }
}
