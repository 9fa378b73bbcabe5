/*
 * Checks the Util helpers and the weighted random choice, mostly as direct calls on fixed inputs
 * with hand-worked expected values. Covered helpers include shuffling, rotating toward a point,
 * vector stepping and null markers, deep cloning, rounding, elapsed time and email checks. The
 * last test builds a scene with a camera and two colliders. It sets the screen size and mouse
 * position through Host, then checks screen, viewport and world conversions and the lookup of
 * colliders at a point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Framework;
using UnityEngine;
using Xunit;

namespace Piranha.Tests
{
    /// <summary>Weighted choice, shuffling and the Util helpers (jobs 18 and 19).</summary>
    public class UtilTests
    {
        [Fact]
        public void ChooseByRandomFollowsTheProportions()
        {
            List<ProportionValue<string>> items = new List<ProportionValue<string>>
            {
                ProportionValue.Create(0.25, "rare"),
                ProportionValue.Create(0.75, "common"),
            };
            // With weight 0.25, the 4000 draws should give about 1000 "rare" results. The range
            // 800 to 1200 allows for random spread.
            List<string> chosen = Enumerable.Range(0, 4000).Select(i => items.ChooseByRandom()).ToList();
            Assert.InRange(chosen.Count(c => c == "rare"), 800, 1200);
            Assert.Equal(4000, chosen.Count(c => c == "rare" || c == "common"));

            // A weight of 0 is never picked. An empty list throws.
            Assert.Equal("only", new[] { ProportionValue.Create(0.0, "never"), ProportionValue.Create(1.0, "only") }.ChooseByRandom());
            Assert.Throws<InvalidOperationException>(() => new ProportionValue<int>[0].ChooseByRandom());
            List<ProportionValue<int>> short_ = new List<ProportionValue<int>> { ProportionValue.Create(0.1, 1), ProportionValue.Create(0.1, 2) };
            // Weights summing to 0.2 leave the roll unmatched about 80% of the time, so an
            // exception within 200 draws is all but certain.
            Assert.Throws<InvalidOperationException>(() => { for (int i = 0; i < 200; i++) short_.ChooseByRandom(); });
        }

        [Fact]
        public void ShuffleKeepsTheItemsAndMovesThem()
        {
            // A fixed seed makes the run repeatable. Four items have 24 orders, and more than 10
            // distinct ones should appear in 50 shuffles.
            System.Random random = new System.Random(7);
            HashSet<string> orders = new HashSet<string>();
            for (int i = 0; i < 50; i++)
            {
                int[] items = { 1, 2, 3, 4 };
                random.Shuffle(items);
                Assert.Equal(new[] { 1, 2, 3, 4 }, items.OrderBy(x => x));
                orders.Add(string.Join(",", items));
            }
            Assert.True(orders.Count > 10);
            int[] single = { 5 };
            random.Shuffle(single);
            Assert.Equal(new[] { 5 }, single);
        }

        /// <summary>True when the rotation turns by the given degrees around the z axis.</summary>
        static bool Turns(Quaternion rotation, float degrees)
        {
            Quaternion expected = Quaternion.AngleAxis(degrees, Vector3.forward);
            // Two unit quaternions give the same rotation when the absolute value of their dot
            // product is near 1. The absolute value is used because q and −q describe the same
            // turn.
            return Math.Abs(rotation.x * expected.x + rotation.y * expected.y + rotation.z * expected.z + rotation.w * expected.w) > 0.9999;
        }

        [Fact]
        public void FaceObjectTurnsTowardsTheTarget()
        {
            // With the default facing, a target straight up from the origin gives a 90° turn. A
            // diagonal from (1,1) to (3,3) gives 45°.
            Assert.True(Turns(Util.FaceObject(Vector2.zero, new Vector2(0, 2)), 90));
            Assert.True(Turns(Util.FaceObject(Vector2.zero, new Vector2(0, 2), Util.FacingDirection.UP), -180));
            Assert.True(Turns(Util.FaceObject(new Vector2(1, 1), new Vector2(3, 3)), 45));
        }

        [Fact]
        public void FaceObjectWithALimitTurnsAtMostItsSpeedAFrame()
        {
            float angle = 0;
            // The ref angle is an in/out value. Facing a target to the right from 0 leaves it at
            // −360.
            Util.FaceObject(Vector2.zero, new Vector2(1, 0), Util.FacingDirection.RIGHT, 10, ref angle);
            Assert.Equal(-360, angle);

            // The target now lies at 90°, but the turn is capped at 10 per call, so the angle
            // moves to −370 and the rotation turns only −10°.
            Quaternion turned = Util.FaceObject(Vector2.zero, new Vector2(0, 1), Util.FacingDirection.RIGHT, 10, ref angle);
            Assert.Equal(-370, angle);
            Assert.True(Turns(turned, -10));

            // Starting from −445, the call ends at −95.
            angle = -445;
            Util.FaceObject(Vector2.zero, new Vector2(0, 1), Util.FacingDirection.RIGHT, 10, ref angle);
            Assert.Equal(-95, angle);
        }

        [Fact]
        public void MoveTowardsAndNullVectors()
        {
            // The direction (3,4) has length 5, so a step of 2 gives 2 × (3,4) / 5 = (1.2, 1.6).
            Vector2 step = Util.MoveTowards(Vector2.zero, new Vector2(3, 4), 2);
            Assert.Equal(1.2f, step.x, 4);
            Assert.Equal(1.6f, step.y, 4);

            Vector2 flat = new Vector2(1, 2);
            Vector3 deep = new Vector3(1, 2, 3);
            Assert.False(Util.IsVectorNull(flat) || Util.IsVectorNull(deep));
            // SetVectorNull marks the ref vector as null and returns it. A NaN in the z component
            // alone also counts as null.
            Assert.True(Util.IsVectorNull(Util.SetVectorNull(ref flat)) && Util.IsVectorNull(flat));
            Assert.True(Util.IsVectorNull(Util.SetVectorNull(ref deep)) && Util.IsVectorNull(deep));
            Assert.True(Util.IsVectorNull(new Vector3(0, 0, float.NaN)));
        }

        [Fact]
        public void DeepCloneCopiesTheWholeGraph()
        {
            Node start = new Node(0, 0, 1, 0, null);
            Node goal = new Node(1, 0, 1, 1, start);
            // The clone copies the parent chain as new objects with the same field values.
            Node clone = Util.DeepClone(goal);

            Assert.NotSame(goal, clone);
            Assert.NotSame(start, clone.parent);
            Assert.Equal((1, 1, 0), (clone.x, clone.markedPosition, clone.parent.x));
            // Path cannot go through the serializer, so the clone throws.
            Assert.Throws<SerializationException>(() => Util.DeepClone(new Path()));
        }

        [Fact]
        public void NumbersDatesAndEmails()
        {
            // Halves round to the even neighbour: 2.5 goes to 2 and 3.5 to 4. Values beyond int
            // range clamp to int.MaxValue.
            Assert.Equal(2, Util.ConvertDoubleToInt(2.5));
            Assert.Equal(4, Util.ConvertDoubleToInt(3.5));
            Assert.Equal(-3, Util.ConvertDoubleToInt(-3.2));
            Assert.Equal(int.MaxValue, Util.ConvertDoubleToInt(1e12));

            // Accepts a DateTime or a round-trip "o" string. The ranges allow a second of slack
            // for the clock moving during the call. Text that does not parse throws
            // FormatException.
            Assert.InRange(Util.GetTimeLoggedOutInSeconds(DateTime.UtcNow.AddSeconds(-90)), 89, 91);
            Assert.InRange(Util.GetTimeLoggedOutInSeconds(DateTime.UtcNow.AddHours(-2).ToString("o")), 7199, 7201);
            Assert.Throws<FormatException>(() => Util.GetTimeLoggedOutInSeconds("yesterday"));

            // The domain must be a dotted name or an IP address. A local part ending in a dot is
            // rejected, as are empty and null input.
            Assert.True(Util.IsEmailValid("fish.fan@river.co.uk"));
            Assert.True(Util.IsEmailValid("nemo@10.0.0.1"));
            Assert.False(Util.IsEmailValid(""));
            Assert.False(Util.IsEmailValid(null));
            Assert.False(Util.IsEmailValid("nemo@river"));
            Assert.False(Util.IsEmailValid("nemo.@river.com"));
        }

        [Fact]
        public void CameraRectMouseAndCollidersAtAPoint()
        {
            Camera camera = null;
            BoxCollider2D rock = null;
            Scene.Load(() =>
            {
                camera = Scene.Object("Camera", "MainCamera").AddComponent<Camera>();
                camera.transform.position = new Vector3(10, 2, -10);
                rock = Scene.Object("Rock").AddComponent<BoxCollider2D>();
                rock.size = new Vector2(2, 2);
                Scene.Object("Weed").AddComponent<BoxCollider2D>().transform.position = new Vector3(5, 5);
            });
            // A 1000×500 screen has aspect 2. The camera at (10,2) sees a view 10 units high and
            // 20 wide, from x 0 and y −3.
            Host.SetScreenSize(1000, 500);

            Rect view = Util.GetCameraRectWorldPosition(camera);
            Assert.Equal((0f, -3f, 20f, 10f), (view.x, view.y, view.width, view.height));
            // Mouse (750,250) is 0.75 across and 0.5 up the screen. That maps to x = 0 + 0.75 × 20
            // = 15 and y = −3 + 0.5 × 10 = 2, with z set to 0.
            Host.SetMousePosition(new Vector3(750, 250));
            Assert.Equal(new Vector3(15, 2, 0), Util.GetMousePosition());
            Assert.Equal(new Vector3(0.25f, 0.5f, 3), Util.GetScreenToViewportPointFromCamera(camera, new Vector3(250, 250, 3)));
            // The viewport origin maps to the view's bottom-left corner and keeps the camera's z
            // of −10.
            Assert.Equal(new Vector3(0, -3, -10), Util.GetViewportToWorldPointFromCamera(camera, Vector3.zero));

            // The 2×2 rock spans −1 to 1 on both axes, so it covers (0.5, −0.9). The point (2,2)
            // lies outside both colliders.
            Assert.Equal(new Collider2D[] { rock }, Util.Get2DCollidersFromPosition(new Vector2(0.5f, -0.9f)));
            Assert.Empty(Util.Get2DCollidersFromPosition(new Vector2(2, 2)));
        }
    }
}
