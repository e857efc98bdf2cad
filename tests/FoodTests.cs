/*
 * Builds a kitchen and living room, then drives clicks, key taps and simulated time to check the
 * lasagna's whole journey: picking it up, warming it in the oven, eating it on the sofa in four
 * bites, washing it at the sink, and throwing it. The static fields point into the scene from the
 * latest House call, and every test starts with House. A second House call inside a test replaces
 * all of them. The test flag goes to the GM: with it set, the oven finishes within 2 s, and
 * without it cooking takes between 23.5 and 24.1 s and bites must be 3 s apart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FoodTests
{
    /// <summary>
    /// Handles into the scene that House builds; they are reassigned on each build, so after a
    /// rebuild only the new objects are reachable.
    /// </summary>
    static GameObject P, SofaP, OvenLight, FoodLight;
    static Transform Hand;
    static food F; static Oven O; static sink K; static sofaSwitch So; static TV_EP2 Tv;
    static Text Cr; static showThisSub S; static playerStats St; static AudioSource Click;

    /// <summary>
    /// Puts T at (x, 0, z) with a cube collider of edge size, so a click can hit it, and an
    /// AudioSource, whose played list the tests read.
    /// </summary>
    static T Box<T>(string name, float x, float z, float size = 1) where T : Component
    {
        var c = Scene.Add<T>(name, position: new Vector3(x, 0, z));
        c.gameObject.AddComponent<BoxCollider>().size = Vector3.one * size;
        c.gameObject.AddComponent<AudioSource>();
        return c;
    }

    // Kitchen and living room: player at the origin; lasagna, oven, sink, TV, sofa around.
    static void House(bool test = true)
    {
        Scene.New();
        // The test flag changes timing, as the oven and eating tests show.
        var gm = Scene.GM(test);
        Scene.Phone(gm.gameObject);
        S = Scene.Subtitles();
        Cr = Scene.Add<Text>("crouch", "CrouchUI");
        P = (St = Scene.Add<playerStats>("player", "Player")).gameObject;
        P.AddComponent<BoxCollider>();
        // The main camera sits at the player and the hand hangs under it, so In(Hand) means the
        // food travels with the player's view.
        var pc = Scene.MainCamera(Vector3.zero, P.transform);
        Hand = Scene.Make("hand", parent: pc.transform).transform;
        // The second camera belongs to the sofa player, which stays inactive until the player
        // sits.
        var sc = Scene.MainCamera(new Vector3(-4, 0, -3), (SofaP = Scene.Make("sofa player")).transform);
        Tv = Box<TV_EP2>("tv", 0, -2);
        (Tv.player, Tv.videoPlayerObject, Tv.clickSound) = (P, Scene.Add<UnityEngine.Video.VideoPlayer>("video").gameObject, Tv.GetComponent<AudioSource>());
        // At (-1, 1) the lasagna is about 1.41 from the origin player, and its 0.3 box keeps
        // clicks on it precise.
        F = Box<food>("lasagna", -1, 1, .3f);
        // The MeshFilter lets M read which of l1, l2, l3 and l_empty is showing after each bite.
        F.gameObject.AddComponent<MeshFilter>();
        (F.player, F.foodParent, F.foodSound, F.sofaCamera, F.tv, F.plasticDrop, F.burp, F.burpAS) = (P, Hand, Scene.Sound("eating").gameObject, sc, Tv, Scene.Clip("drop"), Scene.Clip("burp"), Scene.Add<AudioSource>("burp"));
        (F.l1, F.l2, F.l3, F.l_empty) = (new Mesh(), new Mesh(), new Mesh(), new Mesh());
        (F.grandpaWalkingUpParent, F.workDeskDoor, F.drawerB, F.stareGranpa, F.backDoor) = (Scene.Make("grandpa"), Scene.Make("desk"), Scene.Make("drawer"), Scene.Make("stare"), Scene.Make("back"));
        O = Box<Oven>("oven", 2, 0);
        Click = Scene.Sound("click", parent: O.transform);
        // The trigger at (0, 0, -5) is the oven's player-here area; walking into it after cooking
        // hands the food back.
        var area = Box<isPlayerHere>("oven area", 0, -5);
        area.GetComponent<BoxCollider>().isTrigger = true;
        (O.clip1, O.ovenDing, O.ovenStart, O.ovenTake, O.ovenLight, O.player, O.food, O.ovenPlayerHere) = (Scene.Clip("hum", 30), Scene.Clip("ding"), Scene.Clip("start"), Scene.Clip("take"), OvenLight = Scene.Make("light"), P, F.gameObject, area);
        K = Box<sink>("sink", 0, 2);
        (K.clip1, K.player, K.food, F.foodHere) = (Scene.Clip("water"), P, F.gameObject, Scene.Make("spot", parent: K.transform).transform);
        So = Box<sofaSwitch>("sofa", -2, -.5f);
        (So.mainPlayer, So.sofaPlayer, So.food, So.foodLight, So.playerCam, So.blackPanel, So.sofaFoodParent, So.playerFoodParent, So.getUpText) = (P, SofaP, F.gameObject, FoodLight = Scene.Make("glow"), pc, gm.blackPanel, Scene.Make("on sofa", position: new Vector3(-4, 0, -1.5f)).transform, Hand, Scene.Make("get up"));
        SofaP.SetActive(false);
        // One frame after Play lets start-up run before the first click.
        Scene.Play(); Host.Frame();
    }

    static void At(Component c) => Scene.Click(c.transform.position);
    /// <summary>
    /// Compares the subtitle's current line with the "home" table's text for the key.
    /// </summary>
    static void Says(string key) => Assert.Equal(Scene.Text("home", key), Scene.Line(S));
    /// <summary>
    /// Sitting takes a click on the sofa and 1.6 s for the camera switch.
    /// </summary>
    static void Sit() { At(So); Host.Run(1.6f); }
    static void In(Transform t) => Assert.Equal(t, F.transform.parent);
    static Mesh M => F.GetComponent<MeshFilter>().mesh;

    [Fact]
    public void LasagnaTakenWarmedGivenBackOnceAndThrown()
    {
        House();
        // The pickup fills the hand, parents the food to it and shows the throw hint on the crouch
        // text.
        At(F);
        Assert.True(F.foodInHand && St.handOccupied && Cr.enabled);
        In(Hand);
        Assert.Equal(Scene.Text("home", "[G] to Throw"), Cr.text);
        Says("Food was cold");
        // The first oven click takes the food, lights the oven and starts its hum; a second click
        // only reports that it is heating.
        At(O);
        Assert.True(OvenLight.activeSelf && O.GetComponent<AudioSource>().isPlaying);
        In(O.transform);
        Assert.False(F.foodInHand || Cr.enabled);
        At(O);
        Says("Food was heating up");
        Host.Run(2f);
        Assert.True(F.foodCooked);
        // Moving into the oven area after cooking gives the food back and turns the light off.
        P.transform.position = new Vector3(0, 0, -5); Host.Run(0.1f);
        Assert.True(F.foodInHand && Cr.enabled && !OvenLight.activeSelf);
        In(Hand);
        // The oven's click source has played start, ding and take, in that order.
        Assert.Equal(new[] { O.ovenStart, O.ovenDing, O.ovenTake }, Click.played);
        Says("Food was nice and hot, I liked watching TV while I ate");
        // G throws the food: it is unparented, the hand is freed and the drop clip plays on the
        // food's own source.
        Scene.Tap(KeyCode.G);
        Assert.False(F.foodInHand || St.handOccupied || Cr.enabled);
        In(null);
        Assert.Equal(F.plasticDrop, F.GetComponent<AudioSource>().played[0]);
        // Half a second later the food is still not in the hand.
        Host.Run(0.5f);
        Assert.False(F.foodInHand);
    }

    [Fact]
    public void PickUpWantsReachFreeHandAndSaysState()
    {
        House();
        // The first click fails because the hand is busy, and the second because the player stands
        // 2.5 away instead of about 1.41. The line checked afterwards comes from the third click,
        // on food already cooked.
        St.handOccupied = true; At(F); St.handOccupied = false;
        P.transform.position = new Vector3(0.5f, 0, -1); At(F);
        P.transform.position = Vector3.zero; F.foodCooked = true; At(F);
        Says("I liked watching TV while I ate");
        House();
        // In a fresh scene, FoodDone = 1 makes the lasagna answer that it was all eaten.
        PlayerPrefs.SetInt("FoodDone", 1); At(F);
        Says("I ate the whole lasagna");
    }

    [Fact]
    public void OvenAnswersByStateAndCooks24sOutOfTestMode()
    {
        House(test: false);
        // Clicking the oven with nothing in hand only gives the hint line.
        At(O);
        Says("I needed to warm the food up");
        At(F); At(O); Host.Run(23.5f);
        Assert.False(F.foodCooked);
        Host.Run(0.6f);
        Assert.True(F.foodCooked);
        // In test mode the oven refuses warm food, and the food stays in the hand.
        House();
        F.foodCooked = true; At(F); At(O);
        Says("Food was already warm");
        In(Hand);
    }

    [Fact]
    public void SinkTakesDishesOnlyAfterMeal()
    {
        House();
        // Before the meal the sink refuses; after FoodDone it takes the food to foodHere, frees
        // the hand and plays the water clip once.
        At(F); At(K);
        Says("didn't have dishes to wash");
        PlayerPrefs.SetInt("FoodDone", 1); At(K);
        Says("I remembered I had to finish up on my homework");
        In(F.foodHere);
        Assert.False(F.foodInHand || St.handOccupied);
        Assert.Single(K.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void SofaWithTVOnFourBitesEatWarmLasagna()
    {
        House();
        // Cooked food, TV on, then sitting: the food moves to the sofa parent, and the main player
        // and crouch text turn off.
        F.foodCooked = true; At(F); At(Tv); Sit();
        Assert.True(SofaP.activeSelf && F.foodInSofa && FoodLight.activeSelf && So.getUpText.activeSelf && !P.activeSelf && !Cr.enabled);
        In(So.sofaFoodParent);
        At(F);
        Assert.Equal(F.l1, M);
        // The second bite also shows grandpa, destroys the stare object, and sets the drawer and
        // both doors to fixed poses; the two door angles together must be under 0.1 degrees.
        At(F);
        Assert.Equal(F.l2, M);
        Assert.True(F.grandpaWalkingUpParent.activeSelf && F.stareGranpa == null);
        Assert.Equal(0.3951f, F.drawerB.transform.localPosition.x, 4);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, 18, 0), F.workDeskDoor.transform.localRotation) + Quaternion.Angle(Quaternion.Euler(-90, 0, 30), F.backDoor.transform.localRotation) < .1f);
        // Bites three and four leave the empty mesh and set FoodDone.
        At(F); At(F);
        Assert.True(F.l_empty == M && PlayerPrefs.GetInt("FoodDone") == 1);
        Says("I was already feeling very sleepy after eating the food");
        // A fifth click plays the burp; Space and 1.6 s bring the player back up with the food
        // throwable in hand.
        At(F);
        Assert.Equal(F.burp, F.burpAS.played[0]);
        Scene.Tap(KeyCode.Space); Host.Run(1.6f);
        Assert.True(P.activeSelf && F.foodInHand && Cr.enabled && F.throwable && !SofaP.activeSelf && !F.foodInSofa);
        In(Hand);
    }

    [Fact]
    public void EatingWantsTVAndWarmFoodBites3sApart()
    {
        House(test: false);
        // Without test mode, a bite needs the TV on and warm food. Two quick clicks give only l1,
        // and the next bite comes after 3 s.
        At(F); Sit(); At(F);
        Says("I liked watching TV while I ate");
        At(Tv); At(F);
        Says("couldn't eat cold food");
        F.foodCooked = true; At(F); At(F);
        Assert.Equal(F.l1, M);
        Host.Run(3f); At(F);
        Assert.Equal(F.l2, M);
    }
}
