// The prefabs of the buildings in play beside the houses and mills of Prefabs.cs: the wizard's, fireman's and
// humorist's houses (levels 1 to 3) and their units (Wizard, Fireman, Humorist: their Animator states, effects, the
// wizard's cast, the humorist's trigger that tells the production buildings he is near), the sawmills, quarries and
// mines of levels 1 to 3, the farm, and the hall (warehouse) with its trade panel.
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static partial class Prefabs
    {
        /// <summary>The sprites Farm sets by name: destroyed, growing, and grown for each FarmType.</summary>
        private static readonly string[] FarmSprites = { "farm_destroyed", "farm_norn", "farm_hemp", "farm_wheat", "farm_corn", "farm_pumpkin" };

        /// <summary>The states of the units' Animators: those Unit and BaseMoveableObject play (the wizard also casts).</summary>
        private static readonly string[] UnitStates = { "idle", "run", "work" };

        /// <summary>How far round him the humorist cheers a production building up: the side of his trigger's box.</summary>
        private const float HumoristReach = 200f;

        private static GameObject wizard, fireman, humorist, hall, farm;
        private static List<GameObject> wizardHouses, firemanHouses, humoristHouses, sawmills, quarries, mines;

        /// <summary>ObjectsManager's fields of these buildings and units, each with its prefab (or its list of levels 1 to 3).</summary>
        public static object[] BuildingsInPlay
        {
            get
            {
                return new object[]
                {
                    "prefab_wizard", Wizard, "prefab_fireman", Fireman, "prefab_humorist", Humorist, "prefab_hall", Hall,
                    "prefab_farm", Farm, "prefabs_wizardHouses", WizardHouses, "prefabs_firemanHouses", FiremanHouses,
                    "prefabs_humoristHouses", HumoristHouses, "prefabs_sawmills", Sawmills, "prefabs_quarries", Quarries,
                    "prefabs_mines", Mines
                };
            }
        }

        public static GameObject Wizard { get { return Once(ref wizard, MakeWizard); } }
        public static GameObject Fireman { get { return Once(ref fireman, () => MakeUnit<Fireman>("Fireman").gameObject); } }
        public static GameObject Humorist { get { return Once(ref humorist, MakeHumorist); } }
        public static GameObject Hall { get { return Once(ref hall, MakeHall); } }
        public static GameObject Farm { get { return Once(ref farm, MakeFarm); } }

        public static List<GameObject> WizardHouses { get { return Once(ref wizardHouses, () => Levels(i => UnitHouse("WizardHouse", "wizard", i))); } }
        public static List<GameObject> FiremanHouses { get { return Once(ref firemanHouses, () => Levels(i => UnitHouse("FiremanHouse", "fireman", i))); } }
        public static List<GameObject> HumoristHouses { get { return Once(ref humoristHouses, () => Levels(i => UnitHouse("HumoristHouse", "humorist", i))); } }
        public static List<GameObject> Sawmills { get { return Once(ref sawmills, () => Levels(i => Production("Sawmill0" + i, "sawmill0" + i))); } }
        public static List<GameObject> Quarries { get { return Once(ref quarries, () => Levels(i => Production("Quarry0" + i, "quarry0" + i))); } }
        public static List<GameObject> Mines { get { return Once(ref mines, () => Levels(i => Production("Mine0" + i, "mine0" + i))); } }

        // Like the worker's house: the smoke while a unit is at home, and an icon for each of its units.
        private static GameObject UnitHouse(string name, string unit, int level)
        {
            House house = Building<House>(name + "0" + level, unit + "_house0" + level);
            GameObject smoke = Kit.Sprite(house.gameObject, "Smoke", "house_smoke", false).gameObject;
            var atHome = house.gameObject.AddComponent<BuildingAnimation>();
            atHome.objectsToEnable.Add(smoke);
            var icons = new tk2dBaseSprite[level];
            for (int i = 0; i < level; i++)
                icons[i] = Kit.Sprite(house.gameObject, unit.Substring(0, 1).ToUpper() + unit.Substring(1) + "Icon" + (i + 1), "ico_" + unit + "_home");
            Kit.Set(house, "anim_workerAtHome", atHome, "iconUnit", icons);
            return house.gameObject;
        }

        private static GameObject Production(string name, string sprite)
        {
            return Building<ProductionBuilding>(name, sprite).gameObject;
        }

        private static GameObject MakeFarm()
        {
            Atlas.With(FarmSprites);
            return Building<Farm>("Farm", "farm_hemp").gameObject;
        }

        // The trade panel its hover shows: what the player gives (icon_from, lbl_from) and gets (icon_to, lbl_to); and
        // its windows' lights, which it turns on and off.
        private static GameObject MakeHall()
        {
            Hall hall = Building<Hall>("Hall", "hall");
            GameObject panel = Kit.Obj("TradePanel", hall.gameObject, false, 0f, 120f);
            Kit.Sprite(panel, "Background", "trade_panel_bg");
            var lights = new List<GameObject>();
            for (int i = 1; i <= 2; i++) lights.Add(Kit.Sprite(hall.gameObject, "Light" + i, "hall_light", false).gameObject);
            Kit.Set(hall, "tradePanel", panel, "lbl_title", Kit.Label(panel, "Title"),
                "icon_from", TradeIcon(panel, "IconFrom", -40f), "lbl_from", Kit.Label(panel, "From"),
                "icon_to", TradeIcon(panel, "IconTo", 40f), "lbl_to", Kit.Label(panel, "To"),
                "enoughColor", Color.white, "notEnoughColor", Color.red, "lights", lights);
            return hall.gameObject;
        }

        private static GameIconView TradeIcon(GameObject panel, string name, float x)
        {
            tk2dSprite sprite = Kit.Sprite(panel, name, "resurses_food_1");
            sprite.transform.localPosition = new Vector3(x, 0f, 0f);
            return Kit.Add<GameIconView>(sprite.gameObject, "iconSprite", sprite, "iconsAtlas", Sprites);
        }

        // A unit as the worker is made, without the worker's tools and bag: its model with the Animator, its shadow,
        // and the stun, speed-boost trail and slow-down effects that Unit and the boosts switch.
        private static T MakeUnit<T>(string name, params string[] moreStates) where T : Unit
        {
            GameObject go = Kit.Obj(name);
            GameObject model = Kit.Obj("Model", go);
            tk2dSprite body = Kit.SpriteOn<tk2dSprite>(model, name.ToLower());
            var controller = new RuntimeAnimatorController { name = name + "Controller" };
            foreach (string state in UnitStates) controller.clips.Add(Kit.Clip(state, state == "idle" ? 1f : 0.5f));
            foreach (string state in moreStates) controller.clips.Add(Kit.Clip(state, 1f));
            var animator = model.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            GameObject trail = Kit.Obj("SpeedTrail", go);
            trail.AddComponent<TrailRenderer>();
            return Kit.Add<T>(go, "spriteObject", body, "objectsAtlas", Sprites, "animator", animator, "model", model,
                "modelShadow", Kit.Sprite(go, "Shadow", "worker_shadow").gameObject,
                "effect_stun", Kit.Sprite(go, "StunStars", "effect_stun", false).gameObject, "effect_speedBoost", trail,
                "effect_slowDown", Kit.Sprite(go, "SlowDown", "effect_slow_down", false).gameObject);
        }

        // The cast: its state "druidCast" and clip, the particles it copies over the target, and the events of the clip.
        private static GameObject MakeWizard()
        {
            Wizard unit = MakeUnit<Wizard>("Wizard", "druidCast");
            GameObject cast = Kit.Sprite(unit.gameObject, "CastEffect", "effect_druid_cast", false).gameObject;
            AnimationClip castClip = unit.animator.runtimeAnimatorController.clips.Find(c => c.name == "druidCast");
            Kit.Event(unit.animator.runtimeAnimatorController, "druidCast", "SpawnCastEffect", 0.3f);
            Kit.Event(unit.animator.runtimeAnimatorController, "druidCast", "CastEffectEnded", 0.9f);
            Kit.Set(unit, "effect_cast", cast.AddComponent<ParticleSystem>(), "castClip", castClip);
            Kit.Add<WizardAnimationEvents>(unit.model, "target", unit);
            return unit.gameObject;
        }

        // His trigger: a box round him that sends HumoristCollider the production buildings it overlaps.
        private static GameObject MakeHumorist()
        {
            Humorist unit = MakeUnit<Humorist>("Humorist");
            GameObject reach = Kit.Obj("Reach", unit.gameObject);
            var box = reach.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(HumoristReach, HumoristReach, 1f);
            Kit.Add<HumoristCollider>(reach, "m_UnitReference", unit);
            return unit.gameObject;
        }
    }
}
