/*
 * These tests drive PlatformerCharacter2D with simulated arrow and Space keys through Engine and
 * Hote, then read the Rigidbody2D velocity and the sign of localScale.x, which stands for facing.
 * Each test gets its player from the level that Hote.Niveau returns.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using Xunit;

public class JoueurTests
{
    [Fact]
    public void VueDeCoteLesFlechesLeFontAvancerTournerEtSauterDuSolSeulement()
    {
        PlatformerCharacter2D pc = Hote.Niveau().JOUEUR.GetComponent<PlatformerCharacter2D>();
        Rigidbody2D corps = pc.GetComponent<Rigidbody2D>();

        // Right gives +10 on x with positive scale, and left gives -10 with negative scale, so
        // turning flips the sign of localScale.x.
        Engine.Press(KeyCode.RightArrow);
        Hote.Images(2);
        Assert.Equal(10f, corps.velocity.x);
        Assert.True(pc.transform.localScale.x > 0);

        Engine.Release(KeyCode.RightArrow);
        Engine.Press(KeyCode.LeftArrow);
        Hote.Images(2);
        Assert.Equal(-10f, corps.velocity.x);
        Assert.True(pc.transform.localScale.x < 0);

        Hote.Touche(KeyCode.Space);
        Assert.Equal(8f, corps.velocity.y, 3);
        // After the jump the speed is zeroed and stays zero, so one Space press gives exactly one
        // jump.
        corps.velocity = Vector2.zero;
        Hote.Images(2);
        Assert.Equal(0f, corps.velocity.y);

        // En l'air, même dans un trigger : pas de saut
        pc.transform.position = new Vector3(3f, 0.3f, 0f);
        Hote.Touche(KeyCode.Space);
        Assert.Equal(0f, corps.velocity.y);
    }

    [Fact]
    public void VueDuDessusLeJoueurMonteSansGravite()
    {
        // The callback switches the game to Aventure, the top-down mode, where gravityScale must
        // be 0 and Up moves straight along y.
        Rigidbody2D corps = Hote.Niveau(() => GameObject.Find("GAME").GetComponent<GAME>().typeDeJeu = GAME.GameType.Aventure)
            .JOUEUR.GetComponent<Rigidbody2D>();

        Assert.Equal(0f, corps.gravityScale);
        Engine.Press(KeyCode.UpArrow);
        Hote.Images(2);
        Assert.Equal(new Vector2(0f, 10f), corps.velocity);
    }

    [Fact]
    public void BloqueGeleOuTourneDansLeSensImposeLeJoueurObeit()
    {
        PlatformerCharacter2D pc = Hote.Niveau().JOUEUR.GetComponent<PlatformerCharacter2D>();
        Rigidbody2D corps = pc.GetComponent<Rigidbody2D>();

        // While the player is blocked, input changes neither speed nor facing.
        pc.bloqueLeJoueur = true;
        Engine.Press(KeyCode.LeftArrow);
        Hote.Images(2);
        Assert.Equal(0f, corps.velocity.x);
        Assert.True(pc.transform.localScale.x > 0);

        pc.bloqueLeJoueur = false;
        // freezeX zeroes horizontal speed even though Left is still held.
        pc.freezeX = true;
        Hote.Images(1);
        Assert.Equal(0f, corps.velocity.x);

        // Tiré vers la gauche, il regarde à droite
        pc.freezeX = false;
        // With lockFlip and positiveMove set, Left still gives -10, yet the scale stays positive.
        pc.lockFlip = true;
        pc.positiveMove = true;
        Hote.Images(1);
        Assert.Equal(-10f, corps.velocity.x);
        Assert.True(pc.transform.localScale.x > 0);
    }
}
