using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using PeldaDor;
using static Play.Build;

namespace Play
{
    /// <summary>
    /// The game's prefabs, made in code as templates outside every scene, and the data tables
    /// they belong to. Map tiles are 1 x 1 and lie at z = 1; items and previews lie at z = 0, so a
    /// tap reaches them before the tile under them. A foot (0.8 x 0.8) stays inside its tile, so
    /// only two items on the same tile overlap.
    /// </summary>
    public static class Prefabs
    {
        public static Seeds Seeds;
        public static Fields Fields;
        public static Trees Trees;
        public static Cages Cages;
        public static Foods Foods;
        public static Decorates Decorates;
        public static GameObject SeedCopy;
        public static GameObject TimeWait;
        public static GameObject TreeGrow;
        public static GameObject EatOne;
        public static GameObject CoinFly;
        public static GameObject ExpFly;
        public static GameObject CloudLeft;
        public static GameObject CloudRight;
        public static GameObject NewItemENG;
        public static GameObject NewItemVNS;
        public static GameObject[] AnimalCopy;

        const float Size = 0.9f;
        const float FootSize = 0.8f;
        const float SlotSize = 0.3f;
        const float Grey = 127f / 255f;
        // Animal slots in a pen, just above the pen (z -0.1), leaving its middle free for a tap
        // on the pen itself.
        static readonly Vector3[] Slots =
        {
            new Vector3(-0.22f, 0.2f, -0.1f), new Vector3(0.22f, 0.2f, -0.1f),
            new Vector3(-0.22f, -0.2f, -0.1f), new Vector3(0.22f, -0.2f, -0.1f)
        };

        /// <summary>
        /// Loads the tables and builds every template, unless they are still there.
        /// </summary>
        public static void Build()
        {
            if (SeedCopy != null)
            {
                return;
            }
            GameData data = GameData.Load();
            Seeds = ScriptableObject.CreateInstance<Seeds>();
            Seeds.Data = data.seeds;
            Fields = ScriptableObject.CreateInstance<Fields>();
            Fields.Data = data.fields;
            Trees = ScriptableObject.CreateInstance<Trees>();
            Trees.Data = data.trees;
            Cages = ScriptableObject.CreateInstance<Cages>();
            Cages.Data = data.cages;
            Foods = ScriptableObject.CreateInstance<Foods>();
            Foods.Data = data.foods;
            Decorates = ScriptableObject.CreateInstance<Decorates>();
            Decorates.Data = data.decorates;

            for (int i = 0; i < Seeds.Data.Length; i++)
            {
                InforSeeds seed = Seeds.Data[i].inforSeeds;
                seed.iconStore = Spr(seed.nameENG + " seed");
                for (int k = 1; k <= 4; k++)
                {
                    Set(seed, "crop" + k, Spr(seed.nameENG + " crop" + k));
                }
                Seeds.Data[i].inforItems.Icon = Spr(seed.nameENG);
            }
            for (int i = 0; i < Foods.Data.Length; i++)
            {
                Foods.Data[i].iconStore = Spr(Foods.Data[i].nameENG);
            }

            for (int i = 0; i < Fields.Data.Length; i++)
            {
                DataField field = Fields.Data[i];
                field.iconStore = Spr(field.nameENG);
                GameObject root = Engine.Prefab(field.nameENG);
                SpriteRenderer soil = Sr(root, field.nameENG);
                SpriteRenderer crop = Sr(Obj("Crop", root.transform), null);
                GameObject shadow = Foot(root, "Shadow");
                Field f = Add<Field>(root, "idField", i, "Shadow", shadow, "sprCrop", crop, "orderPro", Order(soil, crop),
                    "collider2Ds", new Collider2D[] { Box(root, Size, Size) });
                Add<FootField>(shadow, "fiel", f);
                field.fieldPrefab = root;
                field.fieldRewiew = Preview(field.nameENG);
            }

            // A pen: the root is what ManagerBreed places; its child 0 holds the Breed, the house,
            // the animal slots (shown as they are bought), the crossbar and the foot.
            AnimalCopy = new GameObject[Cages.Data.Length];
            for (int i = 0; i < Cages.Data.Length; i++)
            {
                InforCage cage = Cages.Data[i].inforCage;
                string animal = Cages.Data[i].inforAnimal.engName;
                cage.iconStore = Spr(cage.nameENG);
                Cages.Data[i].inforItem.Icon = Spr(animal + " product");
                GameObject root = Engine.Prefab(cage.nameENG);
                GameObject breed = Obj("Breed", root.transform);
                SpriteRenderer house = Sr(breed, cage.nameENG);
                int n = cage.amountPet;
                GameObject[] slot = new GameObject[n];
                Renderer[] ren = new Renderer[n];
                SkeletonAnimation[] ske = new SkeletonAnimation[n];
                Collider2D[] colliders = new Collider2D[n + 1];
                colliders[0] = Box(breed, Size, Size);
                for (int k = 0; k < n; k++)
                {
                    slot[k] = Obj(animal + " " + k, breed.transform);
                    slot[k].transform.localPosition = Slots[k];
                    ren[k] = Sr(slot[k], animal);
                    ske[k] = slot[k].AddComponent<SkeletonAnimation>();
                    ske[k].AnimationName = "doi";
                    colliders[k + 1] = Box(slot[k], SlotSize, SlotSize);
                    Add<Animal>(slot[k], "idSeri", k, "idBreed", i, "Breed", breed);
                    slot[k].SetActive(false);
                }
                SpriteRenderer crossbar = Sr(Obj("Crossbar", breed.transform), cage.nameENG + " crossbar");
                GameObject foot = Foot(breed, "Foot");
                Breed b = Add<Breed>(breed, "idBreed", i, "houseRenderer", house, "crossbarRenderer", crossbar,
                    "collider2Ds", colliders, "ren", ren, "skeletonAni", ske, "Animal", slot);
                Add<BreedFoot>(foot, "breed", b);
                cage.cagePrefabs = root;
                cage.cagePreview = Preview(cage.nameENG);

                AnimalCopy[i] = Engine.Prefab(animal);
                AnimalCopy[i].tag = "Animal";
                Sr(AnimalCopy[i], animal);
                Box(AnimalCopy[i], SlotSize, SlotSize);
                Kinematic(AnimalCopy[i]);
            }

            // A new tree keeps the sprite it is made with until its first stage, so it starts at
            // crop1.
            for (int i = 0; i < Trees.Data.Length; i++)
            {
                InforTrees tree = Trees.Data[i].inforTrees;
                tree.iconStore = Spr(tree.nameENG);
                for (int k = 1; k <= 6; k++)
                {
                    Set(tree, "crop" + k, Spr(tree.nameENG + " crop" + k));
                }
                Trees.Data[i].inforItems.Icon = Spr(tree.nameENG.Replace(" tree", ""));
                GameObject root = Engine.Prefab(tree.nameENG);
                SpriteRenderer crop = Sr(root, tree.nameENG + " crop1");
                GameObject foot = Foot(root, "Foot");
                Tree t = Add<Tree>(root, "idTree", i, "sprTree", Order(crop), "collider2Ds", new Collider2D[] { Box(root, Size, Size) });
                Add<TreeFoot>(foot, "tree", t);
                tree.treePrefabs = root;
                tree.treePreview = Preview(tree.nameENG);
            }

            for (int i = 0; i < Decorates.Data.Length; i++)
            {
                DataDecorate decorate = Decorates.Data[i];
                decorate.iconStore = Spr(decorate.nameENG);
                GameObject root = Engine.Prefab(decorate.nameENG);
                SpriteRenderer sr = Sr(root, decorate.nameENG);
                GameObject foot = Foot(root, "Foot");
                Decorate d = Add<Decorate>(root, "idDCR", i, "sprDCR", Order(sr), "collider2Ds", new Collider2D[] { Box(root, Size, Size) });
                Add<DecorateFoot>(foot, "decorate", d);
                decorate.decoratePrefabs = root;
                decorate.decoratePreview = Preview(decorate.nameENG);
            }

            // The seed tool's dragged copy; ToolCrops gives it the icon's sprite.
            SeedCopy = Engine.Prefab("Seed");
            SeedCopy.tag = "Seeds";
            Sr(SeedCopy, null);
            Box(SeedCopy, SlotSize, SlotSize);
            Kinematic(SeedCopy);

            TimeWait = Engine.Prefab("TimeWait");
            Img("Frame", TimeWait.transform, "TimeWait frame");
            Image content = Img("Content", TimeWait.transform, "TimeWait content");
            content.fillAmount = 0;
            Add<ManagerTimeWait>(TimeWait, "content", content);

            TreeGrow = Engine.Prefab("TreeGrow");
            Sr(TreeGrow, "Sparkle");
            Add<TreeGrow>(TreeGrow, "timeDestroy", 1f, "PTCRenderer", TreeGrow.AddComponent<ParticleSystemRenderer>());

            EatOne = Engine.Prefab("EatOne");
            Sr(EatOne, null);
            EatOne.AddComponent<Text>();

            CoinFly = Engine.Prefab("CoinFly");
            CoinFly.AddComponent<Text>();
            Sr(Obj("Icon", CoinFly.transform), "Coin");

            ExpFly = Engine.Prefab("ExpFly");
            ExpFly.AddComponent<Text>();
            Sr(Obj("Icon", ExpFly.transform), "Exp");

            CloudLeft = Engine.Prefab("CloudLeft");
            Sr(CloudLeft, "Cloud");
            Add<Cloud>(CloudLeft, "speed", 2f, "direction", Direction.left);

            CloudRight = Engine.Prefab("CloudRight");
            Sr(CloudRight, "Cloud");
            Add<Cloud>(CloudRight, "speed", 2f, "direction", Direction.right);

            // The level-up panel's icon of an unlocked item; the code sets the Image's sprite.
            NewItemENG = Engine.Prefab("NewItemENG");
            NewItemENG.AddComponent<Image>();
            Txt("New", NewItemENG.transform).text = "New";

            NewItemVNS = Engine.Prefab("NewItemVNS");
            NewItemVNS.AddComponent<Image>();
            Txt("New", NewItemVNS.transform).text = "Mới";
        }

        /// <summary>
        /// The placement preview: grey until it overlaps, a kinematic body so its foot meets the
        /// feet of placed items.
        /// </summary>
        static GameObject Preview(string name)
        {
            GameObject root = Engine.Prefab(name + " preview");
            SpriteRenderer sr = Sr(root, name);
            sr.color = new Color(Grey, Grey, Grey, 1);
            Kinematic(root);
            GameObject foot = Foot(root, "Foot");
            Review review = Add<Review>(root, "orderPro", Order(sr), "collider2Ds", new Collider2D[] { Box(root, Size, Size) });
            Add<ReviewFoot>(foot, "review", review);
            return root;
        }

        /// <summary>
        /// A foot: tagged "Foot" and on layer 2 (Ignore Raycast), so taps and raycasts pass it.
        /// </summary>
        static GameObject Foot(GameObject owner, string name)
        {
            GameObject foot = Obj(name, owner.transform);
            foot.tag = "Foot";
            foot.layer = 2;
            Box(foot, FootSize, FootSize);
            return foot;
        }

        static SpriteRenderer Sr(GameObject go, string sprite)
        {
            return Play.Build.Sr(go, sprite == null ? null : Spr(sprite));
        }

        /// <summary>
        /// One OrderPro per renderer, each drawn one above the one before.
        /// </summary>
        static OrderPro[] Order(params SpriteRenderer[] renderers)
        {
            OrderPro[] order = new OrderPro[renderers.Length];
            for (int i = 0; i < renderers.Length; i++)
            {
                order[i] = new OrderPro { SprRenderer = new SpriteRenderer[] { renderers[i] }, order = i };
            }
            return order;
        }
    }
}
