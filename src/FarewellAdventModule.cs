/*
 * Registers the mod with Everest and loads the sprite bank that ConquerorDash builds its sprites
 * from. SpriteBank stays null until LoadContent runs, so those entities must be created after it.
 */
using Celeste.Mod.FarewellAdvent.Entities;
using Celeste.Mod;
using Monocle;

namespace Celeste.Mod.FarewellAdvent {
    public class FarewellAdventModule : EverestModule {
        public static FarewellAdventModule Instance;

        public static SpriteBank SpriteBank;

        public FarewellAdventModule() {
            Instance = this;
        }

        public override void LoadContent(bool firstLoad) {
            base.LoadContent(firstLoad);
            SpriteBank = new SpriteBank(GFX.Game, "Graphics/galvevoModPack/CustomSprites.xml");
        }

        public override void Load() {
        }

        public override void Unload() {
        }
    }
}
