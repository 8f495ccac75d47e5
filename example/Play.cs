/*
 * Headless five-second run that loads the mod, places a player and a boss trigger, walks the
 * player right one pixel per frame and prints player and boss state every tenth second.
 */
#:project ../src/FarewellAdvent.csproj
using Celeste;
using Celeste.Mod.FarewellAdvent;
using Celeste.Mod.FarewellAdvent.Entities;
using Microsoft.Xna.Framework;

FarewellAdventModule module = new();
module.Load();
module.LoadContent(true);
Level level = new();
Player player = new() { Position = new Vector2(40f, 90f) };
level.Add(player);
level.Add(new BossSingleAttackTrigger(new EntityData { Position = new Vector2(100f, 70f), Width = 16, Height = 40 }, Vector2.Zero));
for (int frame = 1; frame <= 300; frame++) {
    // The player's hitbox spans X±4, so it first overlaps the trigger (X 100 to 116) when X
    // reaches 97, on frame 57.
    player.X++;
    level.Update();
    level.Render();
    var boss = level.Entities.OfType<ConquerorDash>().FirstOrDefault();
    if (frame % 6 == 0) Console.WriteLine($"{level.TimeActive:0.0}s: player " + (player.Scene == null ? $"died, pushed {player.DeathDirection}" : $"X {player.X}")
        + (boss == null ? ", no boss" : $", boss X {boss.X:0} CenterY {boss.CenterY} visible {boss.Visible}"));
}
