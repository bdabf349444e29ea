/*
 * Builds the demo scene: a camera facing +x, an input-driven player, a monster with an agent and a
 * child damage trigger, and a walker that writes its movement values to three texts. Load resets
 * the engine before construction because each new GameObject, including those made by the field
 * initializers inside new(), adds itself to the engine's object list.
 */
using System.Reflection;
using Character;
using EnemyScripts;
using PlayerScripts;
using Prototype;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

public class Scene
{
    public GameObject Camera = new(), Player = new(), Monster = new(), Trigger = new(), Walker = new();
    public TextMeshProUGUI[] Texts;

    public static Scene Load()
    {
        Engine.Reset();
        return new();
    }

    private Scene()
    {
        Camera.AddComponent<Camera>().transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Wire(Player.AddComponent<CharacterController>(), ("mainCameraReference", Camera.GetComponent<Camera>()), ("controller", Player.AddComponent<InputController>()));
        Player.AddComponent<Rigidbody>();
        Player.AddComponent<Collider>();
        Player.AddComponent<CharacterHealth>();

        Monster.transform.position = new Vector3(0, 0, 5);
        Trigger.transform.parent = Monster.transform;
        Trigger.AddComponent<Collider>().isTrigger = true;
        Trigger.AddComponent<MonsterOnTriggerDamage>();
        // It is inactive before the first frame, so the engine skips its Awake until something
        // activates it; as a child, it keeps the monster's position.
        Trigger.SetActive(false);
        Wire(Monster.AddComponent<MonsterBehaviour>(), ("agent", Monster.AddComponent<NavMeshAgent>()),
            ("combatScript", Wire(Monster.AddComponent<MonsterCombatBehaviour>(), ("attackTrigger", Trigger))));

        Texts = new[] { Camera.AddComponent<TextMeshProUGUI>(), Camera.AddComponent<TextMeshProUGUI>(), Camera.AddComponent<TextMeshProUGUI>() };
        Wire(Walker.AddComponent<MovementController>(), ("tmp_valocity_value", Texts[0]), ("tmp_direction_value", Texts[1]), ("tmp_directionMag_value", Texts[2]));
        Walker.AddComponent<Rigidbody>();
        Walker.AddComponent<Collider>();
        Camera.AddComponent<UIPauseController>();
    }

    /// <summary>
    /// Sets each named non-public instance field declared on T by reflection and returns the
    /// component, so calls can nest; an unknown name makes GetField return null and SetValue throw.
    /// </summary>
    private static T Wire<T>(T component, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
