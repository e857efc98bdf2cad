/*
 * Sets up one room with a sofa seat, a TV and a homework book, then checks the book's conditions
 * in order. The book refuses until the meal is done, then refuses while the TV is on. After that
 * it runs homework as a timed sequence: fade to black, a time card, a line, and new books, light
 * and skybox. Once done, clicking the book only says so.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeworkTests
{
    // Player at the origin, seat at the right, book ahead, TV behind.
    [Fact]
    public void TheBookWantsTheMealAndTheTvOffThenHomework()
    {
        Scene.New();
        var gm = Scene.GM();
        Scene.Phone(gm.gameObject);
        var s = Scene.Subtitles();
        Scene.Add<Text>("crouch", "CrouchUI");
        var (o, cam) = (Scene.Make("player"), Scene.MainCamera(Vector3.zero));
        var seat = Scene.Add<BoxCollider>("seat", position: new Vector3(1, 0, 0)).gameObject.AddComponent<sofaSwitch>();
        (seat.mainPlayer, seat.sofaPlayer, seat.foodLight, seat.playerCam, seat.blackPanel, seat.getUpText) = (o, o, o, cam, gm.blackPanel, o);
        var tv = Scene.Add<BoxCollider>("tv", position: new Vector3(-1, 0, -2)).gameObject.AddComponent<TV_EP2>();
        (tv.player, tv.videoPlayerObject, tv.clickSound) = (o, Scene.Add<UnityEngine.Video.VideoPlayer>("video").gameObject, Scene.Add<AudioSource>("click"));
        var b = Scene.Add<AudioSource>("book", position: new Vector3(0, 0, 2)).gameObject.AddComponent<bookClickDetector>();
        b.gameObject.AddComponent<BoxCollider>();
        (b.blackPanel, b.preHomeworkBook, b.postHomeworkBook, b.homeworkCamera, b.hm, b.hah, b.desk, b.tv) = (gm.blackPanel, Scene.Make("books"), Scene.Make("done"), cam, Scene.Clip("hm"), Scene.Clip("hah"), seat, tv);
        (b.timeText, b.afterHomeworkSkybox, b.dirLight) = (Scene.Typer().GetComponent<TextMeshProUGUI>(), new Material(null), Scene.Add<Light>("sun"));
        b.postHomeworkBook.SetActive(false);
        var note = Scene.Make("note").AddComponent<destroyWhenHomeworkDone>();
        Scene.Play();
        void Says(string start) => Assert.StartsWith(start, Scene.Line(s));
        void Book() => Scene.Click(b.transform.position);
        float Black() => b.blackPanel.canvasRenderer.GetAlpha();

        // The TV goes on and the player sits before the book is tried.
        Scene.Click(tv.transform.position);
        Scene.Click(seat.transform.position);
        Host.Run(1.6f);
        // Both clicks come before FoodDone, so the book refuses for lack of the meal.
        Book();
        Book();
        Says("I really did have to do homework");
        PlayerPrefs.SetInt("FoodDone", 1);
        Book();
        Says("I couldn't focus because of TV's noise");
        // Clicking the TV again turns it off, which lets homework start.
        Scene.Click(tv.transform.position);
        Book();
        // HomeworkDone is set and the note is destroyed at once.
        Assert.True(PlayerPrefs.GetInt("HomeworkDone") == 1 && note == null);
        // At 4 s the screen is black with the time card, at 9 s the done line shows, and at 13.6 s
        // the books, light color and skybox have changed and the black has faded.
        Host.Run(4f);
        Assert.True(Black() == 1 && b.timeText.text == Scene.Text("home", "12:38 AM"));
        Host.Run(5f);
        Says("I got done with the homework");
        Host.Run(4.6f);
        Assert.True(b.postHomeworkBook.activeSelf && !b.preHomeworkBook.activeSelf && b.dirLight.color == b.dirLightColorAfterHomework && RenderSettings.skybox == b.afterHomeworkSkybox && Black() == 0);
        Book();
        Says("Homework was done");
    }
}
