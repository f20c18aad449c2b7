// Stand-in for the DragonBones runtime: there is no animation data, so each play of a clip lasts
// 0.5 s of game time. After the last play a COMPLETE event goes to the listeners, from the frame
// loop and never from inside Play. Each play prints "[anim] <object name> <clip>".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public const string COMPLETE = "complete";
        public string type;
        public AnimationState animationState;
        public Armature armature;
    }

    public class AnimationState
    {
        public string name;
    }

    public class Armature
    {
        public Animation animation;
    }

    public class Animation
    {
        public const float PlayTime = 0.5f;
        readonly UnityArmatureComponent owner;
        internal AnimationState state;
        internal int playTimes;
        internal float elapsed;
        internal bool playing;

        internal Animation(UnityArmatureComponent owner) { this.owner = owner; }

        public string lastAnimationName { get { return state == null ? "" : state.name; } }
        public bool isPlaying { get { return playing; } }

        /// <summary>playTimes: 0 loops for ever, -1 (the data's count, missing here) is one play, n is n plays.</summary>
        public AnimationState Play(string animationName = null, int playTimes = -1)
        {
            if (animationName == null) animationName = lastAnimationName;
            state = new AnimationState { name = animationName };
            this.playTimes = playTimes < 0 ? 1 : playTimes;
            elapsed = 0;
            playing = true;
            EngineHost.Print("[anim] " + owner.name + " " + animationName);
            return state;
        }

        internal void Advance(float dt)
        {
            if (!playing || playTimes == 0) return;
            elapsed += dt;
            if (elapsed < playTimes * PlayTime - 1e-4f) return;
            playing = false;
            owner.Dispatch(EventObject.COMPLETE, state);
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        [NonSerialized] readonly Animation _animation;
        [NonSerialized] readonly Armature _armature;
        [NonSerialized] readonly List<KeyValuePair<string, ListenerDelegate<EventObject>>> listeners = new List<KeyValuePair<string, ListenerDelegate<EventObject>>>();
        public int sortingOrder;

        public UnityArmatureComponent()
        {
            _animation = new Animation(this);
            _armature = new Armature { animation = _animation };
        }

        public Animation animation { get { return _animation; } }
        public Armature armature { get { return _armature; } }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            listeners.Add(new KeyValuePair<string, ListenerDelegate<EventObject>>(type, listener));
        }

        public void RemoveEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            listeners.RemoveAll(l => l.Key == type && l.Value == listener);
        }

        void Update() { _animation.Advance(Time.deltaTime); }

        internal void Dispatch(string type, AnimationState state)
        {
            EventObject e = new EventObject { type = type, animationState = state, armature = _armature };
            foreach (var l in listeners.ToArray())
                if (l.Key == type) l.Value(type, e);
        }
    }
}
