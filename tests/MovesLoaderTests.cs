/*
 * Feeds MovesLoader a moves JSON with two kick points and checks that each point's kick and jump
 * come back with their vectors, force and animation name.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// MovesLoader turns a moves JSON (as MovesRecorder exports it) into a Move with kicks and jumps
/// per kick point.
/// </summary>
public class MovesLoaderTests
{
    /// <summary>
    /// Kick point 1 has an empty jump list, so GetJump(1) is expected to return null.
    /// </summary>
    const string Json = @"{
        ""Kicks"": {
            ""0"": [ { ""Direction"": [0.1, 0.2, 0.97], ""BallKickPoint"": [0.05, -0.02, -0.11], ""Force"": 0.8 } ],
            ""1"": [ { ""Direction"": [-0.3, 0.1, 0.95], ""BallKickPoint"": [0, 0, -0.11], ""Force"": 0.5 } ]
        },
        ""Jumps"": {
            ""0"": [ { ""Animation"": [""jump_top_left""], ""Position"": [-2.5, 1.8, 19.9] } ],
            ""1"": []
        }
    }";

    [Fact]
    public void LoadGivesBackKicksAndJumpsPerKickPointAndNullWhereThereAreNone()
    {
        Move move = MovesLoader.Instance.Load(Json);

        Kick kick = move.GetKick(1);
        Assert.Equal(new Vector3(-0.3f, 0.1f, 0.95f), kick.Direction);
        // The JSON's BallKickPoint arrives as HitOnBall.
        Assert.Equal(new Vector3(0f, 0f, -0.11f), kick.HitOnBall);
        Assert.Equal(0.5f, kick.Force);
        Assert.Equal(0.8f, move.GetKick(0).Force);

        Jump jump = move.GetJump(0);
        Assert.Equal("jump_top_left", jump.AnimationName);
        Assert.Equal(new Vector3(-2.5f, 1.8f, 19.9f), jump.Position);
        Assert.Null(move.GetJump(1));
    }
}
