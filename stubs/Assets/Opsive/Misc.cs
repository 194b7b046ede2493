// Stand-in for the smaller Opsive TPC parts the scripts name: utilities, layer collisions, AI and NavMesh bridges, animator monitor, IK weights, rideables, shared fields, UI monitor, input, networking base.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using Opsive.ThirdPersonController.Abilities;

namespace Opsive.ThirdPersonController
{
    public static class Utility
    {
        // The camera whose controller follows the character, else the main camera.
        public static Camera FindCamera(GameObject character)
        {
            foreach (var cameraController in UnityEngine.Object.FindObjectsOfType<CameraController>())
            {
                if (cameraController.Character == character && cameraController.GetComponent<Camera>() != null)
                {
                    return cameraController.GetComponent<Camera>();
                }
            }
            return Camera.main;
        }

        public static bool InLayerMask(int layer, int mask)
        {
            return ((1 << layer) & mask) != 0;
        }
    }

    // Collisions switched off between pairs of colliders, and switched back on per collider.
    public class LayerManager : MonoBehaviour
    {
        private static List<KeyValuePair<Collider, Collider>> s_Ignored = new List<KeyValuePair<Collider, Collider>>();

        public static void IgnoreCollision(Collider first, Collider second)
        {
            Physics.IgnoreCollision(first, second, true);
            s_Ignored.Add(new KeyValuePair<Collider, Collider>(first, second));
        }

        public static void RevertCollision(Collider collider)
        {
            foreach (var pair in s_Ignored.ToArray())
            {
                if (pair.Key == collider || pair.Value == collider)
                {
                    if (pair.Key != null && pair.Value != null)
                    {
                        Physics.IgnoreCollision(pair.Key, pair.Value, false);
                    }
                    s_Ignored.Remove(pair);
                }
            }
        }
    }

    public partial class AIAgent : MonoBehaviour
    {
    }

    // Lets the controller follow the NavMeshAgent's path while the agent does not move the transform itself.
    public class NavMeshAgentBridge : MonoBehaviour
    {
        private NavMeshAgent m_NavMeshAgent;

        private void Awake()
        {
            m_NavMeshAgent = GetComponent<NavMeshAgent>();
        }

        private void Update()
        {
            if (m_NavMeshAgent == null || !m_NavMeshAgent.enabled || m_NavMeshAgent.updatePosition || !m_NavMeshAgent.hasPath)
            {
                return;
            }
            var velocity = m_NavMeshAgent.desiredVelocity;
            if (velocity.x != 0 || velocity.z != 0)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(velocity.x, 0, velocity.z));
            }
            transform.position = m_NavMeshAgent.nextPosition;
        }
    }

    // Puts the animator into the states the active abilities ask for (base and upper layer).
    public class AnimatorMonitor : MonoBehaviour
    {
        public int BaseLayerIndex { get { return 0; } }
        public int UpperLayerIndex { get { return 1; } }

        public void DetermineStates()
        {
            var animator = GetComponent<Animator>();
            if (animator == null)
            {
                return;
            }
            foreach (var ability in GetComponents<Ability>())
            {
                if (!ability.IsActive)
                {
                    continue;
                }
                for (int layer = BaseLayerIndex; layer <= UpperLayerIndex; ++layer)
                {
                    var state = ability.GetDestinationState(layer);
                    if (!string.IsNullOrEmpty(state))
                    {
                        animator.Play(state, layer);
                    }
                }
            }
        }

        public void PlayDefaultStates()
        {
            var animator = GetComponent<Animator>();
            if (animator != null)
            {
                animator.Play("Idle", BaseLayerIndex);
            }
        }
    }

    public class CharacterIK : MonoBehaviour
    {
        private float m_HandWeight = 1f;
        private float m_HeadWeight = 1f;
        private float m_EyesWeight = 1f;

        public float GetHandWeight() { return m_HandWeight; }
        public void SetHandWeight(float weight) { m_HandWeight = weight; }
        public void SetHeadWeight(float weight) { m_HeadWeight = weight; }
        public void SetEyesWeight(float weight) { m_EyesWeight = weight; }
    }

    public class CharacterFootsteps : MonoBehaviour
    {
    }

    public class ControllerHandler : MonoBehaviour
    {
    }

    public class InventoryHandler : MonoBehaviour
    {
    }

    public class RideableObject : MonoBehaviour
    {
        public bool isRiding;
    }

    public class SharedMethod<TResult>
    {
        internal Func<TResult> m_Method;

        public TResult Invoke()
        {
            return m_Method != null ? m_Method() : default(TResult);
        }
    }

    public class SharedMethod<T1, TResult>
    {
        internal Func<T1, TResult> m_Method;

        public TResult Invoke(T1 arg1)
        {
            return m_Method != null ? m_Method(arg1) : default(TResult);
        }
    }

    public class SharedProperty<T>
    {
        internal Func<T> m_Getter;

        public T Get()
        {
            return m_Getter != null ? m_Getter() : default(T);
        }
    }

    // Fills the target's SharedMethod/SharedProperty fields (m_Name) from a method or property Name on the object's components;
    // a field with no provider answers the default value.
    public static class SharedManager
    {
        public static void InitializeSharedFields(GameObject provider, object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var field in target.GetType().GetFields(flags))
            {
                var type = field.FieldType;
                if (!type.IsGenericType || type.Namespace != typeof(SharedManager).Namespace || !type.Name.StartsWith("Shared"))
                {
                    continue;
                }
                var shared = field.GetValue(target) ?? Activator.CreateInstance(type);
                field.SetValue(target, shared);
                var funcField = type.GetField(type.Name.StartsWith("SharedProperty") ? "m_Getter" : "m_Method", flags);
                if (funcField.GetValue(shared) != null)
                {
                    continue;
                }
                var name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
                foreach (var component in provider.GetComponents<Component>())
                {
                    var method = component.GetType().GetMethod(name, flags);
                    var property = component.GetType().GetProperty(name, flags);
                    if (method == null && property != null)
                    {
                        method = property.GetGetMethod(true);
                    }
                    if (method != null)
                    {
                        funcField.SetValue(shared, Delegate.CreateDelegate(funcField.FieldType, component, method, false));
                        break;
                    }
                }
            }
        }
    }

    public class NetworkEventManager : UnityEngine.Networking.NetworkManager
    {
    }
}

namespace Opsive.ThirdPersonController.UI
{
    public class HealthMonitor : MonoBehaviour
    {
        private GameObject m_Character;

        public void AttachCharacter(GameObject character)
        {
            m_Character = character;
        }
    }
}

namespace Opsive.ThirdPersonController.Input
{
    public class PlayerInput : MonoBehaviour
    {
    }
}

// Namespaces the scripts import without using anything from them.
namespace Opsive.ThirdPersonController.Effects { }
namespace Opsive.ThirdPersonController.Objectives { }
namespace Opsive.ThirdPersonController.Shared.Utility { }
namespace Opsive.ThirdPersonController.Abilities.Items { }
namespace Opsive.ThirdPersonController.Abilities.Doors { }
namespace Opsive.ThirdPersonController.Abilities.ItemAbilities { }
