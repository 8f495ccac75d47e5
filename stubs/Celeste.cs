// Stand-in for the game, its engine and its mod loader: only what the mod, its tests and its start call.
// Nothing is drawn or heard.
#pragma warning disable CS9113
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Monocle;

namespace Monocle {
    public class TrackedAttribute(bool inherited) : Attribute;

    public static class Engine {
        /// <summary>
        /// Fixed at one sixtieth of a second here; Monocle recomputes it every frame from elapsed
        /// time and time rate.
        /// </summary>
        public static float DeltaTime = 1f / 60f;
    }

    public static class Calc {
        public static float Approach(float value, float target, float step) => value + Math.Clamp(target - value, -step, step);
        public static Vector2 SafeNormalize(this Vector2 vector) => vector == Vector2.Zero ? vector : Vector2.Normalize(vector);
    }

    public class Hitbox(float width, float height, float x, float y) {
        public float Width = width, Height = height, X = x, Y = y;
    }

    public class Entity {
        public Vector2 Position;
        public bool Visible = true;
        public Hitbox Collider;
        public Scene Scene;
        private List<Component> components = new();
        public float X { get => Position.X; set => Position.X = value; }
        public float Left => X + Collider.X;
        public float Top => Position.Y + Collider.Y;
        public float CenterY { get => Top + Collider.Height / 2f; set => Position.Y += value - CenterY; }
        public Vector2 Center => new Vector2(Left + Collider.Width / 2f, CenterY);
        internal System.Drawing.RectangleF Bounds => new(Left, Top, Collider.Width, Collider.Height);
        public T SceneAs<T>() where T : Scene => Scene as T;
        public void RemoveSelf() => Scene?.Remove(this);
        public virtual void Added(Scene scene) => Scene = scene;
        public virtual void Awake(Scene scene) { }
        /// <summary>
        /// Draws nothing, whereas Monocle's Entity.Render draws the entity's visible components.
        /// </summary>
        public virtual void Render() { }

        public void Add(Component component) {
            component.Entity = this;
            components.Add(component);
        }

        public virtual void Update() {
            foreach (Component component in components) component.Update();
        }
    }

    public class Tracker(List<Entity> entities) {
        public T GetEntity<T>() where T : Entity => entities.OfType<T>().FirstOrDefault();
    }

    public class Scene {
        public List<Entity> Entities = new();
        public float TimeActive;
        public Tracker Tracker => new(Entities);
        public bool OnInterval(float interval) => (int)((TimeActive - Engine.DeltaTime) / interval) < (int)(TimeActive / interval);

        /// <summary>
        /// Adds at once and calls Awake right away, unlike Monocle, which queues the entity until
        /// the scene next updates its lists.
        /// </summary>
        public void Add(Entity entity) {
            Entities.Add(entity);
            entity.Added(this);
            entity.Awake(this);
        }

        public void Remove(Entity entity) {
            Entities.Remove(entity);
            entity.Scene = null;
        }

        public void Update() {
            TimeActive += Engine.DeltaTime;
            foreach (Entity entity in Entities.ToArray()) if (entity.Scene == this) entity.Update();
        }

        public void Render() {
            foreach (Entity entity in Entities) if (entity.Visible) entity.Render();
        }
    }

    public class Component {
        public Entity Entity;
        public bool Visible = true;
        public virtual void Update() { }
        public virtual void Render() { }
    }

    public class Coroutine(IEnumerator routine) : Component {
        private float wait;

        public override void Update() {
            // Only float yields wait here; Monocle's Coroutine also runs a yielded IEnumerator to
            // its end before resuming.
            if ((wait -= Engine.DeltaTime) <= 0f) wait = routine.MoveNext() && routine.Current is float seconds ? seconds : 0f;
        }
    }

    public class Sprite(XElement animations) : Component {
        public Vector2 Scale = Vector2.One, RenderPosition;
        public Action<string> OnFinish;
        private XElement playing;
        private float time;

        public void Play(string id, bool restart = false) {
            if (!restart && (string)playing?.Attribute("id") == id) return;
            playing = animations.Elements().First(animation => (string)animation.Attribute("id") == id);
            time = 0f;
        }

        public override void Update() {
            if (playing?.Name != "Anim" || (time += Engine.DeltaTime) < (float)playing.Attribute("frames") * (float)playing.Attribute("delay")) return;
            string id = (string)playing.Attribute("id");
            playing = null;
            OnFinish?.Invoke(id);
        }
    }

    public class Atlas;

    public class SpriteBank(Atlas atlas, string xmlPath) {
        private XElement sprites = XElement.Load(AppContext.BaseDirectory + xmlPath);
        public Sprite Create(string id) => new Sprite(sprites.Element(id));
    }
}

namespace Celeste {
    public static class GFX {
        public static Atlas Game = new();
    }

    public static class Audio {
        /// <summary>
        /// Prints the event path instead of playing a sound.
        /// </summary>
        public static void Play(string path) => Console.WriteLine(path);
    }

    public static class TrailManager {
        public static void Add(Entity entity, Color color, float duration) { }
    }

    public class Camera {
        public float Left;
        /// <summary>
        /// Width fixed at 320 here rather than taken from the viewport.
        /// </summary>
        public float Right => Left + 320f;
    }

    public class Level : Scene {
        public Camera Camera = new();
    }

    public class EntityData {
        public Vector2 Position;
        public int Width, Height;
    }

    public class Player : Entity {
        public Vector2 DeathDirection;

        public Player() {
            Collider = new Hitbox(8f, 10f, -4f, -5f);
        }

        public void Die(Vector2 direction) {
            DeathDirection = direction;
            RemoveSelf();
        }

        public override void Update() {
            base.Update();
            foreach (Trigger trigger in Scene.Entities.OfType<Trigger>()) {
                bool inside = Bounds.IntersectsWith(trigger.Bounds);
                if (inside && !trigger.PlayerIsInside) trigger.OnEnter(this);
                trigger.PlayerIsInside = inside;
            }
        }
    }

    public class Trigger : Entity {
        public bool PlayerIsInside;

        public Trigger(EntityData data, Vector2 offset) {
            Position = data.Position + offset;
            Collider = new Hitbox(data.Width, data.Height, 0f, 0f);
        }

        public virtual void OnEnter(Player player) { }
    }

    /// <summary>
    /// Ignores its collider argument and tests the owner's bounds, while Celeste's uses the given
    /// collider when one is passed.
    /// </summary>
    public class PlayerCollider(Action<Player> onCollide, Hitbox collider) : Component {
        public override void Update() {
            Player player = Entity.Scene.Tracker.GetEntity<Player>();
            if (player != null && player.Bounds.IntersectsWith(Entity.Bounds)) onCollide(player);
        }
    }
}

namespace Celeste.Mod {
    public abstract class EverestModule {
        public virtual void LoadContent(bool firstLoad) { }
        public abstract void Load();
        public abstract void Unload();
    }
}

namespace Celeste.Mod.Entities {
    public class CustomEntityAttribute(string id) : Attribute;
}
