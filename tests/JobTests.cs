/*
 * xUnit tests that load the mod into a fresh level with a player and step it frame by frame,
 * checking when bosses spawn and vanish and how a boss moves and kills.
 */
using System.Linq;
using Celeste;
using Celeste.Mod.FarewellAdvent;
using Celeste.Mod.FarewellAdvent.Entities;
using Microsoft.Xna.Framework;
using Xunit;

public class JobTests {
    private static Level Start(Player player) {
        FarewellAdventModule module = new();
        module.Load();
        module.LoadContent(true);
        Level level = new();
        level.Add(player);
        return level;
    }

    private static int Bosses(Level level, int frames) {
        for (int i = 0; i < frames; i++) level.Update();
        return level.Entities.OfType<ConquerorDash>().Count();
    }

    [Fact]
    public void FirstEntrySpawnsOneBossForThreeSeconds() {
        Player player = new() { Position = new Vector2(0f, 100f) };
        Level level = Start(player);
        // The trigger spans X -4 to 4 and Y 120 to 128, while the player's hitbox at Y 100 covers
        // Y 95 to 105, so they do not overlap until Y becomes 120.
        level.Add(new BossSingleAttackTrigger(new EntityData { Width = 8, Height = 8 }, new Vector2(-4f, 120f)));
        Assert.Equal(0, Bosses(level, 1));
        player.Position.Y = 120f;
        Assert.Equal(1, Bosses(level, 1));
        player.Position.Y = 100f;
        Bosses(level, 1);
        player.Position.Y = 120f;
        // Leaving and re-entering spawns no second boss; 171 frames after the spawn, just under
        // three seconds, the boss remains, and 15 more frames remove it.
        Assert.Equal(1, Bosses(level, 170));
        Assert.Equal(0, Bosses(level, 15));
    }

    [Fact]
    public void BossDashesFromCameraLeftAtPlayerHeightAndKillsIt() {
        Player player = new() { Position = new Vector2(100f, 60f) };
        Level level = Start(player);
        ConquerorDash boss = new();
        level.Add(boss);
        Bosses(level, 1);
        Assert.Equal(new Vector2(20f, 60f), boss.Center);
        Bosses(level, 44);
        float x = boss.X;
        Bosses(level, 1);
        // One frame of movement is 1000/60 pixels, so the dash speed is 1000 pixels per second.
        Assert.Equal(1000f / 60f, boss.X - x, 3);
        Bosses(level, 60);
        Assert.Equal(Vector2.UnitX, player.DeathDirection);
        Assert.False(boss.Visible);
        Assert.True(boss.X >= level.Camera.Right + 48f);
    }
}
