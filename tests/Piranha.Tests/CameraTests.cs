using Framework;
using UnityEngine;
using Xunit;

namespace Piranha.Tests
{
    /// <summary>Camera-fitted sprites and the camera controls (jobs 20 and 21).</summary>
    public class CameraTests
    {
        Camera camera;
        Transform player;

        void Load(System.Action build)
        {
            Scene.Load(() =>
            {
                Scene.Object("EventsManager", "EventsManager").AddComponent<EventsManager>();
                player = Scene.Object("Player", "Player").transform;
                player.position = new Vector3(4, 3);
                camera = Scene.Object("Camera", "MainCamera").AddComponent<Camera>();
                camera.gameObject.AddComponent<MainCamera>();
                build();
            });
            // The screen is 2:1, so the expected values below assume a view 20 wide and 10 high,
            // centred on the camera at (4, 3): x from -6 to 14, y from -2 to 8.
            Host.SetScreenSize(1000, 500);
        }

        static SpriteRenderer Sprite(string name, float width, float height)
        {
            SpriteRenderer sprite = Scene.Object(name).AddComponent<SpriteRenderer>();
            sprite.sprite = new Sprite(width, height);
            return sprite;
        }

        [Fact]
        public void ResizingTheScreenFitsTheSpritesToTheCamera()
        {
            ResizeToCameraObject corner = null;
            SpriteRenderer cover = null, cloud = null;
            Load(() =>
            {
                corner = Sprite("Corner", 2, 1).gameObject.AddComponent<ResizeToCameraObject>();
                corner.cameraToFit = camera;
                corner.pixelPadding = new ResizeToCameraObject.PixelPadding { leftPadding = 0.1f };
                cover = Sprite("Cover", 4, 5);
                cover.gameObject.AddComponent<CoverAllCameraSize>();
                cloud = Sprite("Cloud", 2, 2);
                cloud.gameObject.AddComponent<Rigidbody2D>();
                cloud.gameObject.AddComponent<CrossScreenHorizontally>().speed = 5;
            });
            Host.RunFrame();

            // The camera takes the player's x and y, (4, 3), and sits at z -10.
            Assert.Equal(new Vector3(4, 3, -10), camera.transform.position);
            Assert.Equal(new Vector3(-10 + 2 + 1 + 4, 5 - 0.5f + 3, 0), corner.transform.position);
            // The 4 by 5 sprite is scaled to fill the 20 by 10 view: 20 / 4 = 5 and 10 / 5 = 2.
            Assert.Equal(new Vector3(5, 2, 1), cover.transform.localScale);
            Assert.Equal(new Vector3(-10 - 1 + 4 + 0.1f, 5 - 2 + 3, 0), cloud.transform.position);
            Assert.Equal(new Vector2(5, 0), cloud.GetComponent<Rigidbody2D>().velocity);

            // Making the screen square narrows the view to 10 by 10 while its height stays the
            // same.
            Host.SetScreenSize(500, 500);
            Host.RunFrame();
            // 10 / 4 = 2.5 across; the height scale stays 10 / 5 = 2.
            Assert.Equal(new Vector3(2.5f, 2, 1), cover.transform.localScale);
            Assert.Equal(new Vector3(-5 + 1 + 1 + 4, 5 - 0.5f + 3, 0), corner.transform.position);
            Host.RunSeconds(5f);
            Assert.InRange(cloud.transform.position.x, -5 - 1 + 4, 5);
        }

        [Fact]
        public void ClampKeepsTheSpriteInView()
        {
            SpriteRenderer sprite = null;
            ClampSpriteToCamera clamp = null;
            Load(() =>
            {
                sprite = Sprite("Fish", 2, 2);
                sprite.transform.position = new Vector3(40, -40);
                clamp = sprite.gameObject.AddComponent<ClampSpriteToCamera>();
            });
            Host.RunFrame();
            // The sprite is pushed back in until its 2 by 2 bounds touch the edges: x = 14 - 1 =
            // 13, y = -2 + 1 = -1.
            Assert.Equal(new Vector3(4 + 10 - 1, 3 - 5 + 1, 0), sprite.transform.position);

            clamp.includeSpriteBoundsX = false;
            clamp.clampVertical = false;
            sprite.transform.position = new Vector3(40, -40);
            Host.RunFrame();
            // With the vertical clamp off, y stays at -40. x ends at 15, which is one half-width
            // past the right edge.
            Assert.Equal(new Vector3(4 + 10 + 1, -40, 0), sprite.transform.position);
        }

        [Fact]
        public void TheCameraFollowsZoomsAndSnaps()
        {
            EditorModeGridSnap snap = null;
            ParticleSystem sparks = null;
            Load(() =>
            {
                camera.gameObject.AddComponent<ScrollWheelZoom>();
                camera.gameObject.AddComponent<PinchZoom>();
                snap = Scene.Object("Rock").AddComponent<EditorModeGridSnap>();
                snap.snapValue = 0.5f;
                snap.depth = 2;
                snap.transform.position = new Vector3(1.3f, -0.2f);
                GameObject particles = Scene.Object("Particles");
                particles.AddComponent<ParticleForeground>();
                sparks = Scene.Object("Sparks", parent: particles.transform).AddComponent<ParticleSystem>();
                sparks.gameObject.AddComponent<Renderer>();
            });
            Host.RunFrame();
            // On a 0.5 grid, 1.3 becomes 1.5 and -0.2 becomes 0. z is taken from depth.
            Assert.Equal(new Vector3(1.5f, 0, 2), snap.transform.position);
            Assert.Equal("Foregrounds", sparks.renderer.sortingLayerName);

            player.position = new Vector3(9, 7);
            Host.RunFrame();
            // Only x follows the player, so y stays at 3.
            Assert.Equal(new Vector3(9, 3, -10), camera.transform.position);

            Host.SetAxis("Mouse ScrollWheel", -1);
            Host.RunSeconds(0.1f);
            Assert.Equal(7, camera.orthographicSize);
            Host.SetAxis("Mouse ScrollWheel", 1);
            Host.RunFrame();
            Assert.Equal(6.5f, camera.orthographicSize);
            Host.SetAxis("Mouse ScrollWheel", 0);

            // A touch's previous position is its position minus its delta, here 99 and 201. The
            // fingers end 2 pixels closer together.
            Host.SetTouches(new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(1, 0) }, new Touch { position = new Vector2(200, 0), deltaPosition = new Vector2(-1, 0) });
            Host.RunFrame();
            Assert.Equal(7f, camera.orthographicSize);
            // Here the previous positions are 104 and 200, so the fingers end 4 pixels closer
            // together.
            Host.SetTouches(new Touch { position = new Vector2(100, 0), deltaPosition = new Vector2(-4, 0) }, new Touch { position = new Vector2(200, 0) });
            Host.RunFrame();
            Assert.Equal(5f, camera.orthographicSize);
            camera.isOrthoGraphic = false;
            Host.RunFrame();
            Assert.Equal(58f, camera.fieldOfView);
        }
    }
}
