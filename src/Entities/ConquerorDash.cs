/*
 * Plays a one-time horizontal boss dash across the camera view. The constructor builds the sprites
 * and a hitbox that kills the player on contact, Added starts DashRoutine, and Render draws the
 * lightning charge. DashRoutine puts the boss at the camera's left edge at the player's height,
 * charges briefly, then speeds rightward until it leaves the screen. lightningVisible links the
 * routine to Render: the routine sets it, and the lightning sprite's finish callback clears it.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste.Mod.FarewellAdvent.Entities {
    [Tracked(false)]
    public class ConquerorDash : Entity {
        private Sprite Sprite;
        private Sprite lightning;
        private bool lightningVisible;
        private Level level;
        private float attackSpeed = 0f;

        public ConquerorDash() {
            Add(Sprite = FarewellAdventModule.SpriteBank.Create("conqueror_boss"));
            Add(lightning = FarewellAdventModule.SpriteBank.Create("boss_lightning_charge"));
            // Hidden so base.Render skips it; Render draws it explicitly at a camera-relative
            // position instead.
            lightning.Visible = false;
            lightning.OnFinish = (string id) => lightningVisible = false;
            // A 30 by 24 box centred on the entity position.
            Collider = new Hitbox(30f, 24f, -15f, -12f);
            Add(new PlayerCollider(OnPlayer, Collider));
        }

        public override void Awake(Scene scene) {
            base.Awake(scene);
            level = SceneAs<Level>();
        }

        public override void Added(Scene scene) {
            base.Added(scene);
            Add(new Coroutine(DashRoutine()));
        }

        private void OnPlayer(Player player) {
            // Kills the player, pushing them in the direction away from the boss centre.
            player.Die((player.Center - Center).SafeNormalize());
        }

        private void Appear() {
            Sprite.Play("appear");
            Sprite.Scale = Vector2.One;
            Visible = true;
        }

        private IEnumerator DashRoutine() {
            // level comes from Awake, which runs before the coroutine's first step in Update.
            X = level.Camera.Left + 20f;
            Player player = level.Tracker.GetEntity<Player>();
            if (player != null) {
                CenterY = player.CenterY;
            }
            Appear();
            yield return 0.1f;
            Sprite.Play("xcharge");
            Audio.Play("event:/galvevo/FarewellAdvent/cb-horizontal-charge");
            lightningVisible = true;
            lightning.Play("once", true);
            // Appear reset Scale to one, so this always leaves Scale.X at -1.
            Sprite.Scale.X *= -1f;
            yield return 0.29f;
            attackSpeed = 0f;
            Sprite.Play("xattack");
            Audio.Play("event:/galvevo/FarewellAdvent/cb-horizontal-dash-fast");
            while (true) {
                X += attackSpeed * Engine.DeltaTime;
                // Accelerates at 4000 px/s² up to 1000 px/s, which takes 0.25 s. Position uses the
                // previous frame's speed, so the first frame moves zero.
                attackSpeed = Calc.Approach(attackSpeed, 1000f, 4000f * Engine.DeltaTime);
                // The 48 px margin clears the hitbox's 15 px right half before the boss is hidden
                // and the loop ends.
                if (X >= level.Camera.Right + 48f) {
                    Visible = false;
                    break;
                }
                if (Scene.OnInterval(0.05f)) {
                    TrailManager.Add(this, Color.Purple * 0.8f, 1f);
                }
                yield return null;
            }
        }

        public override void Render() {
            base.Render();
            if (lightningVisible) {
                // Starts at the camera's left edge, 16 px below the hitbox top, which is 4 px
                // below the entity's Y.
                lightning.RenderPosition = new Vector2(level.Camera.Left, Top + 16f);
                lightning.Render();
            }
        }
    }
}
