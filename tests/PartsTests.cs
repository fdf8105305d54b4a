/*
 * Tests single game scripts in scenes built for the purpose: touch input turned into OnMouseDown,
 * the particle timers, and Utils' screen scaling, time formatting and full-screen image rects.
 * Scene resets the host, registers a scene built by a lambda, loads it and runs one frame, so the
 * objects exist and have started before the test acts. MainCamera gives Camera.main a camera 10
 * units above the origin.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PartsTests
{
    class Alvo : MonoBehaviour
    {
        /// <summary>
        /// Counts the OnMouseDown calls that reach this object.
        /// </summary>
        public int toques;

        void OnMouseDown()
        {
            toques++;
        }
    }

    static void Scene(Action build)
    {
        Play.Fresh();
        Host.RegisterScene("test", build);
        SceneManager.LoadScene("test");
        Host.RunFrame();
    }

    static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        camera.AddComponent<Camera>();
        return camera;
    }

    [Fact]
    public void ATouchOnAndroidSendsOnMouseDownToTheColliderUnderIt()
    {
        Alvo alvo = null;
        Scene(() =>
        {
            MainCamera();
            var target = new GameObject("Target");
            target.transform.position = new Vector3(2, 0, 1);
            target.AddComponent<BoxCollider>();
            alvo = target.AddComponent<Alvo>();
            new GameObject("Touch").AddComponent<OnTouchDown>();
        });
        // The camera sees 10 units over the screen's 1080 pixels: 108 pixels a unit.
        var overTarget = new Vector2(960 + 2 * 108, 540 + 108);
        Host.Platform = RuntimePlatform.Android;
        Host.Touch(TouchPhase.Began, overTarget);
        Host.RunFrame();
        Assert.Equal(1, alvo.toques);

        // A Moved touch over the target does not count, and a new touch at the screen's centre,
        // (0, 0), falls outside the box, which spans x 1.5 to 2.5.
        Host.Touch(TouchPhase.Moved, overTarget);
        Host.Touch(TouchPhase.Began, new Vector2(960, 540));
        Host.RunFrame();
        Assert.Equal(1, alvo.toques);

        // Off Android the same touch sends nothing.
        Host.Platform = RuntimePlatform.LinuxPlayer;
        Host.Touch(TouchPhase.Began, overTarget);
        Host.RunFrame();
        Assert.Equal(1, alvo.toques);
    }

    [Fact]
    public void ParticlesAreDestroyedOrTurnedOffAfterTheirTime()
    {
        ParticleDestroy destroy = null;
        ParticleDisable disable = null;
        Scene(() =>
        {
            destroy = new GameObject("Destroy").AddComponent<ParticleDestroy>();
            destroy.tempo = 1;
            disable = new GameObject("Disable").AddComponent<ParticleDisable>();
            disable.tempo = 1;
        });
        Play.Wait(0.9f);
        Assert.False(destroy == null);
        Assert.True(disable.gameObject.activeSelf);
        Play.Wait(0.2f);
        Assert.True(destroy == null);
        Assert.False(disable.gameObject.activeSelf);

        // Turning the object on again restarts the count: it stays on for 0.9 s and is off again
        // after 1.1 s.
        disable.gameObject.SetActive(true);
        Play.Wait(0.9f);
        Assert.True(disable.gameObject.activeSelf);
        Play.Wait(0.2f);
        Assert.False(disable.gameObject.activeSelf);
    }

    [Fact]
    public void UtilsScalesToTheCroppedAreaAndFormatsSeconds()
    {
        Camera camera = null;
        Scene(() =>
        {
            camera = MainCamera().GetComponent<Camera>();
            Utils utils = new GameObject("Utils").AddComponent<Utils>();
            utils.width = 800;
            utils.height = 480;
            utils.ativarCorteTela = true;
        });
        // Letterbox: a 1024 × 768 window shows the 800 × 480 base on 1024 × 614.4, 76.8 below and above.
        Host.SetScreenSize(1024, 768);
        Host.RunFrame();
        Assert.Equal(614.4f, Utils.screenHeight, 2);
        Assert.Equal(0f, Utils.widOffset, 2);
        Assert.Equal(76.8f, Utils.heiOffset, 2);
        // Sizes scale by 1024 / 800 = 1.28 in both directions.
        Assert.Equal(128f, Utils.W(100), 2);
        Assert.Equal(128f, Utils.H(100), 2);
        Rect rect = Utils.Rect(10, 10, 20, 30);
        Assert.Equal(10f, rect.x, 2);
        // Positions are not scaled, only shifted by the offset: 10 + 76.8 = 86.8.
        Assert.Equal(86.8f, rect.y, 2);
        Assert.Equal(0.8f, camera.rect.height, 2);
        // The camera's viewport is the shown band as a share of the window: 614.4 / 768 = 0.8
        // high, starting at 76.8 / 768 = 0.1.
        Assert.Equal(0.1f, camera.rect.y, 2);

        // Pillarbox: 1920 × 1080 shows it on 1800 × 1080, 60 left and right.
        Host.SetScreenSize(1920, 1080);
        Host.RunFrame();
        Assert.Equal(1800f, Utils.screenWidth, 2);
        Assert.Equal(60f, Utils.widOffset, 2);
        Assert.Equal(0f, Utils.heiOffset, 2);
        Assert.Equal(225f, Utils.W(100), 2);
        Assert.Equal(225f, Utils.H(100), 2);
        rect = Utils.Rect(10, 10, 20, 30);
        Assert.Equal(70f, rect.x, 2);
        Assert.Equal(10f, rect.y, 2);
        // With no image, both full-screen rects give the whole area.
        Assert.Equal(Utils.Rect(0, 0, Utils.screenWidth, Utils.screenHeight), Utils.RectTelaInteiraProporcionalSemCortar(null));
        Assert.Equal(Utils.Rect(0, 0, Utils.screenWidth, Utils.screenHeight), Utils.RectTelaInteiraProporcionalCortando(null));

        // The invariant culture keeps the decimal point as "." in the formatted seconds.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Assert.Equal("01h 02m 05.25s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00h_00m_00ms));
        Assert.Equal("01h 02m 05s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00h_00m_00s));
        Assert.Equal("02m 05.25s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00m_00ms));
        Assert.Equal("02m 05s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00m_00s));
        // 3725.25 s is 1 h 2 m 5.25 s; the seconds-only format gives the seconds within the
        // minute, unpadded.
        Assert.Equal("5s", Utils.SecondsToString(3725.25f, SimpleTimeFormat._00s));
        Assert.Equal("00m 59.75s", Utils.SecondsToString(59.75f, SimpleTimeFormat._00m_00ms));
    }

    [Theory]
    [InlineData(500, 1000, 600, 1000)]   // portrait image, portrait screen narrower than it
    [InlineData(800, 1000, 600, 1000)]   // portrait image, portrait screen wider than it
    [InlineData(600, 1000, 1600, 900)]   // landscape image, portrait screen
    [InlineData(1920, 1080, 600, 1000)]  // portrait image, landscape screen
    [InlineData(1920, 1080, 2000, 1000)] // landscape image wider than the landscape screen
    [InlineData(1920, 1080, 1500, 1000)] // landscape image narrower than the landscape screen
    public void RectTelaInteiraProporcionalCortandoCoversTheScreen(float width, float height, int imageWidth, int imageHeight)
    {
        Scene(() => new GameObject("Utils").AddComponent<Utils>());
        Host.RunFrame();
        // The sizes are set after the frames, since a frame recomputes them from the window, as
        // the letterbox test shows.
        Utils.screenWidth = width;
        Utils.screenHeight = height;
        Rect rect = Utils.RectTelaInteiraProporcionalCortando(new Texture2D(imageWidth, imageHeight, TextureFormat.ARGB32, false));
        Assert.True(rect.x <= 0.01f && rect.y <= 0.01f && rect.x + rect.width >= width - 0.01f && rect.y + rect.height >= height - 0.01f,
                    "covers only " + rect);
        Assert.True(Math.Abs(rect.width - width) < 0.01f || Math.Abs(rect.height - height) < 0.01f, "overflows on both sides: " + rect);
        // The rect keeps the image's aspect: for a 600 × 1000 image on 1920 × 1080 the width fits,
        // giving 1920 × 3200, which covers the height.
        Assert.Equal((float)imageWidth / imageHeight, rect.width / rect.height, 3);
    }
}
