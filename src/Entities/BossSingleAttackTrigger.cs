/*
 * Spawns a ConquerorDash the first time the player enters this trigger, then removes it three
 * seconds later.
 */
using System.Collections;
using Celeste.Mod.Entities;
using Monocle;

namespace Celeste.Mod.FarewellAdvent.Entities {
    [Tracked(false)]
    [CustomEntity("galvevo/BossSingleAttackTrigger")]
    public class BossSingleAttackTrigger : Trigger {
        private Level level;
        private ConquerorDash boss;
        public BossSingleAttackTrigger(EntityData data, Microsoft.Xna.Framework.Vector2 offset) : base(data, offset) {
        }
        public override void Awake(Scene scene) {
            base.Awake(scene);
            level = SceneAs<Level>();
        }
        public override void OnEnter(Player player) {
            // boss is never cleared after the coroutine finishes, so each trigger instance spawns
            // the boss at most once.
            if (boss is null) Add(new Coroutine(SpawnBossThenDespawn()));
        }
        private IEnumerator SpawnBossThenDespawn() {
            // Assigning boss here makes the null check in OnEnter fail on any later entry.
            Scene.Add(boss = new ConquerorDash());
            yield return 3f;
            boss.RemoveSelf();
            Scene.Remove(boss);
        }
    }
}
