/*
 * Checks the Group scene's course pieces against one test ball: pushers, the putter, the windmill
 * and club, two sliders, the carousel and a head accessory. The constructor resets the world,
 * opens the Group scene, builds a ball with a Rigidbody and a Collider, and runs one frame. Each
 * test then drives the pieces by sending them messages, holding keys or running frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoursePieceTests
{
    readonly GameObject body;
    readonly Rigidbody rigidbody;
    readonly Collider collider;

    public CoursePieceTests()
    {
        World.Fresh();
        World.Open<Pusher>(Scenes.Group);
        body = new GameObject("Ball");
        rigidbody = body.AddComponent<Rigidbody>();
        collider = body.AddComponent<Collider>();
        Host.Frame();
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so a piece that is missing or hidden throws
    /// NullReferenceException here instead of returning null.
    /// </summary>
    static Transform Piece(string name) => GameObject.Find(name).transform;

    [Fact]
    public void PushersPushWhatEntersThem()
    {
        // The ball starts tilted so that the check on its angles below shows the Pusher resets
        // them to zero.
        body.transform.eulerAngles = new Vector3(0, 45, 10);
        // PusherDirection alone leaves the ball still. After the Pusher has set the speed to 4
        // along x, the same PusherDirection raises it to 6.
        Piece("PusherDirection").SendMessage("OnTriggerEnter", collider);
        Assert.Equal(Vector3.zero, rigidbody.velocity);
        Piece("Pusher").SendMessage("OnTriggerEnter", collider);
        Assert.Equal(Vector3.zero, body.transform.eulerAngles);
        Assert.Equal(new Vector3(4, 0, 0), rigidbody.velocity);
        Piece("PusherDirection").SendMessage("OnTriggerEnter", collider);
        Assert.Equal(new Vector3(6, 0, 0), rigidbody.velocity);
    }

    [Fact]
    public void ThePutterStrikesOnFire1AndGoesOnItsFirstContact()
    {
        Transform putter = Piece("Putter");
        Vector3 start = putter.position;
        // Five idle frames without Fire1 must leave the putter where it started.
        Host.RunFrames(5);
        Assert.Equal(start, putter.position);
        Program.Hold("Fire1", 5);
        Assert.True(putter.position.z > start.z);
        // Destroy takes effect at the end of a frame, so one frame must run before Find can report
        // the putter gone.
        putter.SendMessage("OnCollisionEnter", new Collision());
        Host.Frame();
        Assert.Null(GameObject.Find("Putter"));
    }

    [Fact]
    public void SpinnersAndSlidersMoveEveryFrame()
    {
        float windmill = Piece("Windmill").eulerAngles.z;
        Program.Hold("d", 3);
        Assert.Equal(windmill + 9, Piece("Windmill").eulerAngles.z, 3);
        Assert.Equal(357, Piece("Club").eulerAngles.y, 3);

        var seen = new List<float>();
        var seen2 = new List<float>();
        for (int frame = 0; frame < 6; frame++)
        {
            Host.Frame();
            // Positions are rounded to three places so that the exact ends, 1 and -1, can be
            // matched below.
            seen.Add((float)System.Math.Round(Piece("Slider").position.x, 3));
            seen2.Add((float)System.Math.Round(Piece("Slider2").position.x, 3));
        }
        foreach (var xs in new[] { seen, seen2 })
        {
            // Over six frames each slider stays within [-1, 1] and reaches both ends.
            Assert.All(xs, x => Assert.InRange(x, -1, 1));
            Assert.Contains(1, xs);
            Assert.Contains(-1, xs);
        }

        Transform careusel = Piece("Careusel");
        float last = careusel.position.x;
        // The carousel has wrapped when its x drops below the previous frame's value. RunUntil
        // gives true only if that happens within 200 frames, and the wrapped piece must sit at x
        // -5 and keep a velocity of (6, 0, 0).
        Assert.True(Host.RunUntil(() =>
        {
            bool wrapped = careusel.position.x < last;
            last = careusel.position.x;
            return wrapped;
        }, 200));
        Assert.Equal(-5, careusel.position.x, 3);
        Assert.Equal(new Vector3(6, 0, 0), careusel.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void AnAccessoryIsCarriedAlongWithItsBall()
    {
        var cap = (GameObject)Object.Instantiate(Resources.Load("HeadItems/cap"));
        // Binds the cap to the ball. After one frame with the ball at (3, 0, 4), the cap sits 0.6
        // above it at (3, 0.6, 4).
        cap.GetComponent<AccessoryController>().ballObj = body.transform;
        body.transform.position = new Vector3(3, 0, 4);
        Host.Frame();
        Assert.Equal(new Vector3(3, 0.6f, 4), cap.transform.position);
    }
}
