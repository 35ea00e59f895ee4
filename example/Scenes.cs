// The example's scenes: what Unity would load from the game's scenes and prefabs, built from the real
// classes with the fields and names their code needs. Art and sound are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: Register hands Engine one builder per scene name, and each builder
/// creates GameObjects, adds the game's components and fills their fields by hand. Overworld and
/// SlimeySurvival both begin with Rig, which makes the ground, Grog, the HUD, the menus and every
/// prefab, and keeps the shared ones in static fields. The code after Rig in each builder reads
/// those fields, so Rig has to run first. Since every Rig call replaces them, the fields point at
/// the objects of the scene Rig built last. Small helpers make named objects, labels, materials,
/// clips, colliders, slots, pickups, weapons and armour.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These layers are turned into masks as 1 &lt;&lt; layer, so the ground's layer 10 gives mask
    /// 1024.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, GroundLayer = 10;

    /// <summary>
    /// Written by Rig and read by the builder code that runs after it.
    /// </summary>
    static GameObject grog, hud, activeQuests, slimePrefab;
    static GameObject[] itemPrefabs;
    static InventorySlot[] slots;

    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Overworld", Overworld);
        Engine.AddScene("SlimeySurvival", SlimeySurvival);
    }

    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, bool ui = false)
    {
        // UI objects get a RectTransform from the start, which Text and Image work with.
        GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Passing false keeps local values, so position is relative to the parent, or a world
        // position when there is no parent.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = position;
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, parent, default, true).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Alpha 0.5 gives the translucent variants of the item materials.
    /// </summary>
    static Material Mat(string name, float alpha = 1) => new Material { name = name, color = new Color(1, 1, 1, alpha) };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A cube collider with the given side length; trigger colliders report overlaps without
    /// blocking movement.
    /// </summary>
    static BoxCollider Box(GameObject g, float size, bool trigger)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(size, size, size);
        box.isTrigger = trigger;
        return box;
    }

    static void MainMenu()
    {
        GameObject cam = Obj("Main Camera");
        cam.AddComponent<Camera>();
        Animator camAnimator = cam.AddComponent<Animator>();
        cam.AddComponent<MainMenuSceneSwap>();
        // Registers an event on the camera's Animator: on the Go clip at 2, calling
        // SceneSwitcharoo; the Play button below is given this same Animator.
        Engine.AddEvent(camAnimator, "Go", 2, "SceneSwitcharoo");

        GameObject canvas = Obj("Canvas", null, default, true);
        Text title = Label("Title", canvas, "Grog");
        // TitleSequence gets the title's Animator and one Animator for each of the three buttons.
        TitleSequence sequence = title.gameObject.AddComponent<TitleSequence>();
        sequence.title = title.gameObject.AddComponent<Animator>();
        Text play = Label("PlayButton", canvas, "Play");
        play.gameObject.AddComponent<PlayButton>().Camera = camAnimator;
        sequence.butt1 = play.gameObject.AddComponent<Animator>();
        sequence.butt2 = Label("OptionsButton", canvas, "Options").gameObject.AddComponent<Animator>();
        sequence.butt3 = Label("QuitButton", canvas, "Quit").gameObject.AddComponent<Animator>();
    }

    static void Overworld()
    {
        GameObject spawner = Obj("TestSpawner", null, new Vector3(20, 1, -20));
        // Passing the spawner makes Player.TestSpawner point at this object; SlimeySurvival passes
        // null instead.
        Rig(spawner);
        spawner.AddComponent<TestSpawn>().slime = slimePrefab;

        // The eight prefabs are laid in a row at z = -8, with x running from -10.5 to 10.5 in
        // steps of 3.
        for (int i = 0; i < itemPrefabs.Length; i++)
        {
            GameObject item = Object.Instantiate(itemPrefabs[i], new Vector3(-10.5f + 3 * i, 0.5f, -8), Quaternion.identity);
            // Renaming drops Unity's "(Clone)" suffix, so commands can find the copies as "Sword",
            // "Bow" and so on.
            item.name = itemPrefabs[i].name;
        }
        // Distinct names let goto and show tell the two slimes apart.
        Object.Instantiate(slimePrefab, new Vector3(10, 1, 30), Quaternion.identity).name = "Slime";
        Object.Instantiate(slimePrefab, new Vector3(-10, 1, 30), Quaternion.identity).name = "Slime (1)";

        GameObject warp = Obj("SlimeySurvivalWarp", null, new Vector3(25, 1, 0));
        // A trigger box 4 units across.
        Box(warp, 4, true);
        warp.AddComponent<SlimeySurvivalWarp>();

        // Dialogue UI
        GameObject dialogueBox = Obj("DialogueBox", null, default, true);
        // These two Texts and the boxes below are shared by all three NPCs built later.
        Text lineText = Label("DialogueLine", dialogueBox), nameText = Label("DialogueName", dialogueBox);
        GameObject options = Obj("OptionsBox", null, default, true);
        // The options box is linked to the shop, quest menu and cutscene camera further down, once
        // those exist.
        DialogueOptions choice = options.AddComponent<DialogueOptions>();
        choice.parent = options;
        choice.button1txt = Label("YesText", options);
        choice.button2txt = Label("NoText", options);
        GameObject questMenu = Obj("QuestMenu", null, default, true);
        QuestMenu offer = questMenu.AddComponent<QuestMenu>();
        // Both quest menus read the ActiveQuests object that Rig made.
        offer.aq = activeQuests;
        offer.title = Label("QuestMenuTitle", questMenu);
        offer.description = Label("QuestMenuDesc", questMenu);
        offer.itemReward = Label("QuestMenuItem", questMenu);
        offer.goldReward = Label("QuestMenuGold", questMenu);
        offer.DialogueOptions = options;
        GameObject accept = Obj("AcceptQuest", null, default, true);
        AcceptQuestMenu turnIn = accept.AddComponent<AcceptQuestMenu>();
        turnIn.aq = activeQuests;
        turnIn.title = Label("AcceptTitle", accept);
        turnIn.description = Label("AcceptDesc", accept);
        turnIn.itemReward = Label("AcceptItem", accept);
        turnIn.goldReward = Label("AcceptGold", accept);

        // Shop
        GameObject shop = Obj("ShopMenu", null, default, true);
        Label("ItemTitle", shop);
        Label("ItemStats", shop);
        // One price Text is shared by all 60 shop slots.
        Text price = Label("PriceText", shop, "0");
        ShopInventoryLoader loader = shop.AddComponent<ShopInventoryLoader>();
        loader.costText = Label("ShopMoney", shop).gameObject;
        loader.reroller = Obj("Reroll", shop, default, true).AddComponent<Image>();
        loader.gen = shop.AddComponent<generateItem>();
        // The shop generator uses drop rate 1, unlike the slimes' 0.5.
        loader.gen.dropRate = 1;
        loader.GenItems = new List<GameObject>();
        loader.slots = slots;
        loader.shopslots = new ShopInventorySlot[30];
        loader.invSlots = new ShopInventorySlot[30];
        // Slots are named Shop0 to Shop29 and ShopInv0 to ShopInv29, so drag commands can name
        // them.
        for (int i = 0; i < 30; i++)
        {
            loader.shopslots[i] = ShopSlot("Shop" + i, shop, true, price);
            loader.invSlots[i] = ShopSlot("ShopInv" + i, shop, false, price);
        }

        // Cutscene camera
        GameObject cutscene = Obj("CutsceneCamera", null, new Vector3(-20, 5, 20));
        cutscene.AddComponent<Camera>();
        // An event on the Fast clip at 3 calls resume.
        Engine.AddEvent(cutscene.AddComponent<Animator>(), "Fast", 3, "resume");
        CutsceneManager director = cutscene.AddComponent<CutsceneManager>();
        // The cutscene manager is handed the Grog and HUD built by Rig.
        director.Player = grog;
        director.Canvas = hud;
        director.audio = cutscene.AddComponent<AudioSource>();
        director.Fnf = Clip("FastTheme");

        choice.Shopmenu = shop;
        choice.QuestMenu = questMenu;
        choice.cutsceneCam = cutscene;

        // NPCs
        Quest quest = new Quest
        {
            questGiver = "Slimebert", title = "Slime Trouble", description = "Squash three slimes for Slimebert.", goldReward = 25,
            goal = new QuestGoal { goalType = GoalType.KillType, EnemyType = "Slime", requiredAmount = 3 }
        };
        // Talk(1, ...) marks only the second line as the one offering a yes/no choice; -1 marks
        // none.
        Conversation offerTalk = Talk(1, "Blorp! Hello, traveller.", "Slimes keep bouncing into my garden. Will you squash three?", "Farewell for now.");
        offerTalk.quest = true;
        offerTalk.q = quest;
        Conversation turnInTalk = Talk(-1, "You did it! Here is what I promised.");
        turnInTalk.questTurnIn = true;
        // Slimebert gets four conversations as convo, in this order: offer, reminder, turn-in and
        // thanks.
        Npc("Slimebert", new Vector3(-20, 1, 0), 90, true, dialogueBox, lineText, nameText, options, accept,
            offerTalk, Talk(-1, "Have you squashed those slimes yet?"), turnInTalk, Talk(-1, "Thanks again, friend!"));

        Conversation shopTalk = Talk(1, "Welcome to my shop!", "Care to browse my wares?", "Come again!");
        shopTalk.shop = true;
        shopTalk.yesOption = "Browse";
        shopTalk.noOption = "Leave";
        Shopkeeper keeper = Npc("Shopkeeper", new Vector3(-20, 1, -12), 90, false, dialogueBox, lineText, nameText, options, accept, shopTalk).AddComponent<Shopkeeper>();
        keeper.numOfItems = 5;
        keeper.numOfItemsFlux = 2;
        // The shopkeeper draws from all eight prefabs, armour included.
        keeper.weaponTypes = itemPrefabs;
        keeper.damage = 4;
        keeper.speed = 1;
        keeper.range = 2;
        keeper.knockBack = 5;
        keeper.cleave = 0.5f;
        keeper.defense = 6;
        keeper.maxHp = 3;
        keeper.HpRegen = 0.2f;
        keeper.MoveSpeed = 1;
        keeper.JumpHeight = 0.5f;
        keeper.color = Color.white;
        keeper.cost = 12;

        Dialogue vin = Npc("Vin Dislime & Paul Slimer", new Vector3(-20, 1, 12), 90, false, dialogueBox, lineText, nameText, options, accept,
            Talk(1, "Family is everything.", "You ready to ride?")).GetComponent<Dialogue>();
        vin.Cutscene = true;
        vin.SceneName = "Fast And Furious";

        // Hidden only after everything is wired; while inactive, GameObject.Find can't reach them,
        // so commands can't name them until the game shows them.
        dialogueBox.SetActive(false);
        options.SetActive(false);
        questMenu.SetActive(false);
        accept.SetActive(false);
        shop.SetActive(false);
        cutscene.SetActive(false);
    }

    static void SlimeySurvival()
    {
        // Rig(null) leaves Player.TestSpawner empty in this scene.
        Rig(null);
        activeQuests.AddComponent<Slimemania>();
        // The quest is put straight into the list already active, so no NPC has to offer it.
        activeQuests.GetComponent<ActiveQuests>().activeQuests.Add(new Quest
        {
            questGiver = "Slimemania", title = "Slimey Survival", description = "Survive the slimes: squash three.", isActive = true,
            goal = new QuestGoal { goalType = GoalType.KillType, EnemyType = "Slime", requiredAmount = 3 }
        });
        SlimeSpawner("Spawner", new Vector3(-8, 1, 15));
        SlimeSpawner("Spawner (1)", new Vector3(8, 1, 15));
    }

    static void SlimeSpawner(string name, Vector3 position)
    {
        GameObject g = Obj(name, null, position);
        // The Enemy tag and layer put spawners under the same player mask (1 << EnemyLayer) as
        // slimes.
        g.tag = "Enemy";
        g.layer = EnemyLayer;
        Spawner spawner = g.AddComponent<Spawner>();
        spawner.EnemyType = "Spawner";
        spawner.EnemySpecies = "Slime Spawner";
        // Maximum and current health both start at 20.
        spawner.MaxHealth = spawner.currentHealth = 20;
        spawner.enemyMesh = g.AddComponent<MeshCollider>();
        spawner.HitNum = g.AddComponent<ParticleSystem>();
        spawner.hit = Clip("SpawnerHit");
        spawner.model = Obj(name + "Model", g);
        spawner.model.AddComponent<AudioSource>();
        spawner.defaut = Mat("Spawner");
        spawner.damaged = Mat("SpawnerDamaged");
        // The model starts with the default material; any swap to the damaged one is left to
        // Spawner.
        spawner.model.AddComponent<MeshRenderer>().sharedMaterial = spawner.defaut;
        spawner.SpawnTarget = slimePrefab;
    }

    static Conversation Talk(int optionLine, params string[] lines)
    {
        // Every line gets an options flag and a voice clip, so all three arrays are as long as
        // Lines; Yes and No are the default choice texts.
        Conversation c = new Conversation { Lines = lines, options = new bool[lines.Length], audioLines = new AudioClip[lines.Length], yesOption = "Yes", noOption = "No" };
        for (int i = 0; i < lines.Length; i++)
        {
            // Only the line at index optionLine is true.
            c.options[i] = i == optionLine;
            c.audioLines[i] = Clip("voice " + i);
        }
        return c;
    }

    static GameObject Npc(string name, Vector3 position, float yaw, bool slimebert, GameObject box, Text line, Text nameText, GameObject options, GameObject accept, params Conversation[] talks)
    {
        GameObject g = Obj(name, null, position);
        // Yaw 90 turns forward to +x, which is the side goto places Grog on.
        g.transform.rotation = Quaternion.Euler(0, yaw, 0);
        // A 6-unit trigger reaches 3 units from the centre, so goto's default 1.5 puts Grog inside
        // it.
        Box(g, 6, true);
        g.AddComponent<NpcStartChat>();
        Dialogue d = g.AddComponent<Dialogue>();
        d.parent = g.transform;
        d.npcName = name;
        d.audios = g.AddComponent<AudioSource>();
        d.textSpeed = 0.05f;
        d.textcomponent = line;
        d.namecomponent = nameText;
        d.dialogueBox = box;
        d.OptionsBox = options;
        d.AcceptQuest = accept;
        // Slimebert gets its own manager subclass; the others use the plain NPCManager.
        NPCManager manager = slimebert ? g.AddComponent<Slimebert>() : g.AddComponent<NPCManager>();
        manager.convo = talks;
        manager.d = d;
        // Both markers sit 2 units above the NPC.
        manager.exclaimation = Obj(name + " !", g, new Vector3(0, 2, 0));
        manager.question = Obj(name + " ?", g, new Vector3(0, 2, 0));
        return g;
    }

    static InventorySlot Slot(string name, GameObject parent, Item empty, string equipType)
    {
        GameObject slot = Obj(name, parent, default, true);
        slot.AddComponent<Slot>();
        // The Slot component goes on the outer object and InventorySlot on its icon child; the
        // outer object's name is what commands use.
        InventorySlot s = Icon(slot).AddComponent<InventorySlot>();
        s.Empty = empty;
        // equipSlot is true exactly when an equip type is given.
        s.equipSlot = equipType != null;
        s.equipType = equipType;
        return s;
    }

    static ShopInventorySlot ShopSlot(string name, GameObject parent, bool shop, Text price)
    {
        GameObject slot = Obj(name, parent, default, true);
        slot.AddComponent<ShopSlot>().shop = shop;
        ShopInventorySlot s = Icon(slot).AddComponent<ShopInventorySlot>();
        s.costText = price.gameObject;
        return s;
    }

    /// <summary>The draggable icon inside a slot, with the image, canvas group and renderer the slot scripts use.</summary>
    static GameObject Icon(GameObject slot)
    {
        GameObject icon = Obj(slot.name + "Icon", slot, default, true);
        icon.AddComponent<Image>();
        icon.AddComponent<CanvasGroup>();
        icon.AddComponent<CanvasRenderer>();
        return icon;
    }

    static GameObject Pickup(string name, int renderers)
    {
        GameObject g = Obj(name);
        // The first renderer goes on the root and the rest on children named "part 1" and up, so
        // Gloves get 3 and Boots 2.
        for (int i = 0; i < renderers; i++) (i == 0 ? g : Obj(name + " part " + i, g)).AddComponent<MeshRenderer>();
        // A 2.5-unit trigger box around each pickup.
        Box(g, 2.5f, true);
        return g;
    }

    /// <summary>A weapon prefab with its inspector values; the right-click ones are those updateStats would give.</summary>
    static T Weapon<T>(string type, float speed, float damage, float time, float hit, float range, float knockback, float cleave, int multiHit,
        float damageR, float rangeR, float knockbackR, float cleaveR) where T : Item
    {
        GameObject g = Pickup(type, type == "Gloves" ? 3 : 1);
        g.AddComponent<ItemCollide>();
        T item = g.AddComponent<T>();
        item.itemType = item.itemName = type;
        item.cost = 10;
        item.attackSpeed = speed;
        item.Damage = damage;
        item.attackTime = time;
        item.hitTime = hit;
        item.attackRange = range;
        item.knockback = knockback;
        item.cleave = cleave;
        item.multiHit = multiHit;
        item.multiHitSpacing = 0.1f;
        item.DamageR = damageR;
        // Right-click timings are 1.5 times the left ones: the Sword's 0.6 and 0.2 become 0.9 and
        // 0.3.
        item.attackTimeR = time * 1.5f;
        item.hitTimeR = hit * 1.5f;
        item.attackRangeR = rangeR;
        item.knockbackR = knockbackR;
        item.cleaveR = cleaveR;
        item.multiHitSpacingR = 0.1f;
        // Only the Bow is non-melee, on both clicks.
        item.melee = item.meleeR = type != "Bow";
        item.inventoryImage = new Sprite { name = type };
        item.texture = Mat(type);
        item.texture2 = Mat(type + " translucent", 0.5f);
        item.color = Color.white;
        g.GetComponent<MeshRenderer>().sharedMaterial = item.texture;
        // Weapons are handed to Engine.Prefab and then used as templates: the bow and fists
        // directly, the rest through itemPrefabs.
        Engine.Prefab(g);
        return item;
    }

    static GameObject Armour<T>(string type, float defense, float maxHp, float regen, float moveSpeed, float jump, int cost) where T : Armor
    {
        GameObject g = Pickup(type, type == "Boots" ? 2 : 1);
        g.AddComponent<ArmorCollide>();
        T armour = g.AddComponent<T>();
        armour.armorType = armour.armorName = type;
        armour.defense = defense;
        armour.maxHp = maxHp;
        armour.HpRegen = regen;
        armour.moveSpeed = moveSpeed;
        armour.jumpHeight = jump;
        armour.cost = cost;
        armour.Rend1 = g.GetComponent<Renderer>();
        // GetComponentsInChildren includes the root, so for one-renderer pieces this is the same
        // as Rend1, and for Boots it is "Boots part 1".
        armour.Rend2Boots = g.GetComponentsInChildren<Renderer>()[^1];
        armour.inventoryImage = new Sprite { name = type };
        armour.texture = Mat(type);
        armour.texture2 = Mat(type + " translucent", 0.5f);
        armour.color = Color.white;
        armour.Rend1.sharedMaterial = armour.texture;
        Engine.Prefab(g);
        return g;
    }

    static Modifier Mod(GameObject g, string title, float damage, float defense, float cost)
    {
        Modifier m = g.AddComponent<Modifier>();
        m.title = title;
        m.damageAMP = damage;
        // One defense factor scales defense, max HP and regen together, and every speed-like
        // factor is 1; "Sharp" thus gives 1.5 times damage at 1.5 times cost.
        m.defenseAMP = m.HPAMP = m.regenAMP = defense;
        m.speedAMP = m.rangeAMP = m.knockBackAMP = m.cleaveAMP = m.movespeedAMP = m.jumpAMP = 1;
        m.costAMP = cost;
        return m;
    }

    /// <summary>What Overworld and SlimeySurvival share: ground, Grog, the HUD, the menus and the prefabs.</summary>
    static void Rig(GameObject testSpawner)
    {
        GameObject ground = Obj("Ground", null, new Vector3(0, -0.5f, 0));
        ground.layer = GroundLayer;
        // A 200 by 200 slab 1 unit thick centred at y = -0.5, so its top is at y = 0.
        ground.AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        activeQuests = Obj("ActiveQuests");
        activeQuests.AddComponent<ActiveQuests>();

        // Grog
        grog = Obj("Grog", null, new Vector3(0, 1, 0));
        grog.tag = "Player";
        grog.layer = PlayerLayer;
        CharacterController body = grog.AddComponent<CharacterController>();
        Player player = grog.AddComponent<Player>();
        PlayerMovement movement = grog.AddComponent<PlayerMovement>();
        movement.controller = body;
        movement.player = player;
        movement.groundCheck = Obj("GroundCheck", grog, new Vector3(0, -1, 0)).transform;
        // Ground checks only count layer 10, mask 1024.
        movement.groundMask = 1 << GroundLayer;
        grog.AddComponent<ArmorStatUpdate>().player = player;
        GameObject cam = Obj("PlayerCamera", grog, new Vector3(0, 0.6f, 0));
        cam.AddComponent<Camera>();
        cam.AddComponent<MouseLook>().playerBody = grog.transform;
        GameObject hands = Obj("Hands", cam);
        hands.AddComponent<Animator>();
        // The base models follow this index order, and only Fists, index 0, starts visible.
        string[] models = { "FistsModel", "SwordModel", "GunModel", "BowModel" };
        player.baseItems = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            player.baseItems[i] = Obj(models[i], hands, new Vector3(0.4f, -0.3f, 0.6f));
            player.baseItems[i].AddComponent<MeshRenderer>();
            player.baseItems[i].SetActive(i == 0);
        }
        Obj("BowModel part 1", player.baseItems[3]).AddComponent<MeshRenderer>();
        // The bow model gets two extra renderer parts.
        Obj("BowModel part 2", player.baseItems[3]).AddComponent<MeshRenderer>();
        // The arrow spawn sits 1.2 units ahead of the camera and is handed to the bow below.
        GameObject arrowSpawn = Obj("ArrowSpawn", cam, new Vector3(0, 0, 1.2f));
        GameObject hitBox = Obj("HitBox", grog);
        Box(hitBox, 2, true);
        hitBox.AddComponent<DetectHit>();
        player.moveSpeed = 15;
        player.jumpHeight = 3;
        player.MaxHealth = player.currentHealth = 10;
        player.Regen = 0.1f;
        player.money = 20;
        player.lm = 1 << EnemyLayer;
        player.TestSpawner = testSpawner;

        // Prefabs
        GameObject coin = Obj("Coin");
        Box(coin, 2.5f, true);
        coin.AddComponent<CoinPickup>();
        Engine.Prefab(coin);
        GameObject arrow = Obj("Arrow");
        arrow.AddComponent<Rigidbody>();
        arrow.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.6f);
        arrow.AddComponent<MeshRenderer>();
        // The prefab's Arrow script starts disabled.
        arrow.AddComponent<Arrow>().enabled = false;
        Engine.Prefab(arrow);
        // Fists and Bow are made before the list: the bow needs the arrow and spawn point, and
        // Fists stay out of itemPrefabs, so they are never laid out or sold, only equipped and
        // used as the empty-slot item.
        Fists fists = Weapon<Fists>("Fists", 1, 1, 0.5f, 0.2f, 2, 5, 0, 0, 1.3f, 2, 10, 0);
        Bow1 bow = Weapon<Bow1>("Bow", 1, 4, 1, 1, 1000, 8, 0, 0, 5.2f, 1000, 8, 0);
        bow.CurrentProjectile = arrow;
        bow.ProjectileSpawnPoint = arrowSpawn;
        // Overworld's row, the shopkeeper and slime drops all use this eight-entry order.
        itemPrefabs = new[]
        {
            Weapon<Sword1>("Sword", 1, 3, 0.6f, 0.2f, 3, 6, 0.5f, 0, 3.9f, 3, 3, 0.05f).gameObject,
            Weapon<Gun1>("Gun", 1, 2, 0.4f, 0.3f, 12, 0.5f, 0.001f, 2, 1.4f, 12, 0.5f, 0.001f).gameObject,
            bow.gameObject,
            Weapon<Gloves>("Gloves", 2, 1, 0.4f, 0.15f, 2.2f, 0.5f, 0.001f, 1, 2, 2.42f, 5.5f, 0.001f).gameObject,
            Armour<Helmet>("Helmet", 3, 1, 0.05f, 0.1f, 0.05f, 5),
            Armour<Chestplate>("Chestplate", 6, 3, 0.1f, 0.5f, 0.25f, 12),
            Armour<Leggings>("Leggings", 4, 2, 0.08f, 0.8f, 0.4f, 9),
            Armour<Boot>("Boots", 1, 0.4f, 0.05f, 2, 0.5f, 5),
        };
        // All four equipped weapons are the same Fists object.
        player.equippedItems = new Item[] { fists, fists, fists, fists };

        // Stored in slimePrefab at once, because Overworld and SlimeySurvival read that field
        // after Rig returns.
        GameObject slime = slimePrefab = Obj("Slime", null, new Vector3(0, 1, 0));
        slime.tag = "Enemy";
        slime.layer = EnemyLayer;
        CharacterController slimeBody = slime.AddComponent<CharacterController>();
        slimeBody.radius = 0.75f;
        MeshCollider mesh = slime.AddComponent<MeshCollider>();
        // The mesh collider is a trigger, so the CharacterController does the physical blocking.
        mesh.isTrigger = true;
        Slime enemy = slime.AddComponent<Slime>();
        enemy.EnemyType = "Slime";
        enemy.EnemySpecies = "Blue Slime";
        enemy.attackDamage = 2;
        enemy.moveSpeed = 2;
        enemy.agroRange = 6;
        enemy.MaxHealth = enemy.currentHealth = 10;
        enemy.knockback = 10;
        enemy.goldRewardLow = 1;
        // Gold rewards fall between 1 and 5.
        enemy.goldRewardHigh = 5;
        enemy.enemyMesh = mesh;
        enemy.hit = Clip("SlimeHit");
        enemy.defaut = Mat("Slime");
        enemy.damaged = Mat("SlimeDamaged");
        enemy.p = Obj("HitParticles", slime).AddComponent<ParticleSystem>();
        enemy.HitNum = Obj("HitNumber", slime).AddComponent<ParticleSystem>();
        SlimeMovement chase = slime.AddComponent<SlimeMovement>();
        chase.controller = slimeBody;
        chase.playerMask = 1 << PlayerLayer;
        chase.groundMask = 1 << GroundLayer;
        chase.turnSpeed = 5;
        chase.groundCheck = Obj("SlimeGroundCheck", slime, new Vector3(0, -1, 0)).transform;
        // Each slime drops coins from the Coin prefab made above.
        slime.AddComponent<ItemDrop>().MoneyPrefab = coin;
        generateItem drop = slime.AddComponent<generateItem>();
        drop.prefabs = itemPrefabs;
        // Slimes use half the shop generator's drop rate.
        drop.dropRate = 0.5f;
        drop.baseDamage = 3;
        drop.baseSpeed = 1;
        drop.baseRange = 2;
        drop.baseKnockback = 5;
        drop.baseCleave = 0.5f;
        drop.baseDefense = 5;
        drop.baseMaxHP = 2;
        drop.baseRegen = 0.1f;
        drop.baseMoveSpeed = 1;
        drop.baseJump = 0.5f;
        drop.baseCost = 10;
        drop.spawnColor = Color.white;
        GameObject model = enemy.model = Obj("SlimeModel", slime);
        model.AddComponent<MeshRenderer>().sharedMaterial = enemy.defaut;
        Animator hop = model.AddComponent<Animator>();
        Engine.AddEvent(hop, "Dying", 0.3f, "onDeath");
        // Two events on the Dying clip, onDeath at 0.3 and destroyTheSlime at 1, plus playSound at
        // 1 with no clip named.
        Engine.AddEvent(hop, "Dying", 1, "destroyTheSlime");
        Engine.AddEvent(hop, null, 1, "playSound");
        SlimeAnimationScript sounds = model.AddComponent<SlimeAnimationScript>();
        sounds.soundEffect = model.AddComponent<AudioSource>();
        sounds.jump = Clip("SlimeHop");
        sounds.dies = Clip("SlimeDies");
        sounds.parentObject = slime;
        sounds.p = model.AddComponent<ParticleSystem>();
        Engine.Prefab(slime);

        // HUD
        hud = Obj("HUD", null, default, true);
        GameObject healthBar = Obj("HealthBar", hud, default, true);
        healthBar.AddComponent<Slider>();
        healthBar.AddComponent<DisplayHealth>().text = Label("HealthText", healthBar);
        GameObject dead = Obj("RawImageDead", hud, default, true);
        RawImage deadImage = dead.AddComponent<RawImage>();
        // Red with alpha 0, so the death image starts invisible.
        deadImage.color = new Color(1, 0, 0, 0);
        dead.AddComponent<DeathFunny>().rawImage = deadImage;
        player.npcPopup = Label("NpcPopup", hud);
        player.hitText = Label("HitText", hud);
        Label("Money", hud).gameObject.AddComponent<TextMoneyUpdater>();
        GameObject selector = player.UISelector = Obj("UISelector", hud, default, true);
        WeaponSelectUI select = selector.AddComponent<WeaponSelectUI>();
        select.ani = selector.AddComponent<Animator>();
        Image[] selectorImages = new Image[4];
        // Four selection images, with only the first shown to match the Fists model.
        for (int i = 0; i < 4; i++)
        {
            select.currentSelection[i] = Obj("Selection" + i, selector, default, true);
            selectorImages[i] = select.currentSelection[i].AddComponent<Image>();
            select.currentSelection[i].SetActive(i == 0);
        }
        player.HealthHud = healthBar;

        // Menu: the inventory page and the quest page
        GameObject menu = player.Menu = Obj("Menu", null, default, true);
        GameObject background = Obj("InventoryBackGround", menu, default, true);
        Label("HoverTitle", menu);
        Label("HoverItemStats", menu);
        GameObject equip = Obj("EquipSlots", null, default, true);
        EquipSlots equipSlots = equip.AddComponent<EquipSlots>();
        slots = new InventorySlot[30];
        // 30 slots named Inv0 to Inv29, all with Fists as their empty item; only the first four
        // are Weapon equip slots.
        for (int i = 0; i < 30; i++) slots[i] = Slot("Inv" + i, background, fists, i < 4 ? "Weapon" : null);
        equipSlots.weaponSlots = new GameObject[4];
        // weaponSlots hold the outer slot objects, the parents of the icons.
        for (int i = 0; i < 4; i++) equipSlots.weaponSlots[i] = slots[i].transform.parent.gameObject;
        string[] armourSlots = { "HelmetSlot", "ChestSlot", "PantsSlot", "BootsSlot" }, equipTypes = { "Helmet", "Chest", "Pants", "Boots" };
        equipSlots.armorSlots = new GameObject[4];
        // The four armour slots are extra and not in the slots array; each takes its own equip
        // type.
        for (int i = 0; i < 4; i++) equipSlots.armorSlots[i] = Slot(armourSlots[i], background, fists, equipTypes[i]).transform.parent.gameObject;
        equipSlots.images = selectorImages;
        equipSlots.Player = grog;

        GameObject questUI = player.QuestUI = Obj("QuestUI", null, default, true);
        BuildQuests journal = questUI.AddComponent<BuildQuests>();
        journal.QuestList = Obj("QuestList", questUI, default, true);
        journal.ActiveQuest = activeQuests;
        GameObject bar = journal.questPrefab = Obj("QuestBar", null, default, true);
        bar.AddComponent<Image>();
        bar.AddComponent<QuestUIBar>();
        Label("QuestBarText", bar);
        // The quest bar is registered as a prefab for BuildQuests to copy.
        Engine.Prefab(bar);
        journal.Title = Label("QuestTitle", questUI);
        journal.Desc = Label("QuestDesc", questUI);
        journal.ToDo = Label("QuestToDo", questUI);
        journal.completeColor = new Color(0.5f, 1, 0.5f);
        // Each tab sits on the page it leaves: QuestsTab lives on the inventory page and reads
        // "Quests".
        foreach ((string name, GameObject page) in new[] { ("QuestsTab", menu), ("InventoryTab", questUI) })
        {
            UISwitcher tab = Label(name, page, name == "QuestsTab" ? "Quests" : "Inventory").gameObject.AddComponent<UISwitcher>();
            tab.questmenu = questUI;
            tab.inventorymenu = menu;
        }

        GameObject global = Obj("GlobalInventory");
        GlobalInventory inventory = global.AddComponent<GlobalInventory>();
        // Three modifiers live on the global inventory object.
        inventory.mods = new[] { Mod(global, "Sharp", 1.5f, 1, 1.5f), Mod(global, "Sturdy", 1, 1.5f, 1.2f), Mod(global, "Plain", 1, 1, 1) };
        // slotsInOrder is the same 30-slot array the shop loader uses.
        inventory.slotsInOrder = slots;
        inventory.equipSlots = equip;
    }
}
