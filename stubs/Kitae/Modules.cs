// Stand-in for the Kitae engine: it draws nothing and plays no sound.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Kitae
{
    /// <summary>
    /// A content module. The game's modules are not in the repository, so a module is built in
    /// memory and handed to the game with Modules.Add.
    /// </summary>
    public class Module
    {
        public Module(string name)
        {
            Name = name;
            Scenes = new SceneCollection(this);
            Actors = new ActorCollection(null);
            Sounds = new SoundCollection();
        }

        public string Name { get; set; }

        public KitaeGame Game { get; internal set; }

        public SceneCollection Scenes { get; private set; }

        /// <summary>
        /// The module's template actors.
        /// </summary>
        public ActorCollection Actors { get; private set; }

        public SoundCollection Sounds { get; private set; }

        public Sound FindSound(string name)
        {
            return Sounds[name];
        }

        /// <summary>
        /// A template actor, or else an actor in a layer of one of the module's scenes.
        /// </summary>
        internal Actor FindActor(string name)
        {
            if (Actors[name] != null)
            {
                return Actors[name];
            }
            foreach (Scene scene in Scenes)
            {
                foreach (Layer layer in scene.Layers)
                {
                    if (layer.Actors[name] != null)
                    {
                        return layer.Actors[name];
                    }
                }
            }
            return null;
        }

        internal void LoadScenes()
        {
            foreach (Scene scene in new List<Scene>(Scenes))
            {
                scene.EnsureLoaded();
            }
        }
    }

    /// <summary>
    /// The modules handed to the game (Add) and, of those, the ones loaded (Load). The indexer,
    /// foreach and FindScene see loaded modules only.
    /// </summary>
    public class ModuleCollection : IEnumerable<Module>
    {
        private readonly KitaeGame game;
        private readonly List<Module> handed = new List<Module>();
        private readonly List<Module> loaded = new List<Module>();

        internal ModuleCollection(KitaeGame game)
        {
            this.game = game;
        }

        public Module this[string name]
        {
            get { return loaded.Find(m => m.Name == name); }
        }

        /// <summary>
        /// Hands a module to the game; it is seen once it is loaded.
        /// </summary>
        public void Add(Module module)
        {
            module.Game = game;
            handed.Add(module);
        }

        /// <summary>
        /// Loads a handed-in module and its scenes, once. A name never handed in throws
        /// FileNotFoundException for Content/name.
        /// </summary>
        public Module Load(string name)
        {
            Module module = Load(name, false, false, false, false);
            module.LoadScenes();
            return module;
        }

        /// <summary>
        /// Loads a handed-in module; its scenes are loaded by ReferenceAll, once every module is
        /// in (or on their first Activate).
        /// </summary>
        public Module Load(string name, bool a, bool b, bool c, bool d)
        {
            Module module = this[name];
            if (module == null)
            {
                module = handed.Find(m => m.Name == name);
                if (module == null)
                {
                    string file = game.Content.RootDirectory + "/" + name;
                    throw new FileNotFoundException("Module not found: " + file, file);
                }
                loaded.Add(module);
            }
            return module;
        }

        /// <summary>
        /// Links the loaded modules: loads every scene of them not loaded yet.
        /// </summary>
        public void ReferenceAll(bool b)
        {
            foreach (Module module in new List<Module>(loaded))
            {
                module.LoadScenes();
            }
        }

        public Scene FindScene(string name)
        {
            foreach (Module module in loaded)
            {
                if (module.Scenes[name] != null)
                {
                    return module.Scenes[name];
                }
            }
            return null;
        }

        /// <summary>
        /// For "@Module\\Name", strips the module part and gives that module (loading it if it
        /// was handed in but not loaded yet); for a plain name, every loaded module.
        /// </summary>
        internal IEnumerable<Module> Qualified(ref string name)
        {
            if (name.StartsWith("@") && name.Contains("\\"))
            {
                int slash = name.IndexOf('\\');
                string moduleName = name.Substring(1, slash - 1);
                name = name.Substring(slash + 1);
                if (this[moduleName] == null && handed.Exists(m => m.Name == moduleName))
                {
                    Load(moduleName);
                }
                return this[moduleName] == null ? new Module[0] : new[] { this[moduleName] };
            }
            return new List<Module>(loaded);
        }

        public IEnumerator<Module> GetEnumerator()
        {
            return loaded.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SceneCollection : Collection<Scene>
    {
        private readonly Module owner;

        internal SceneCollection(Module owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The scene of that name, or null.
        /// </summary>
        public Scene this[string name]
        {
            get
            {
                foreach (Scene scene in this)
                {
                    if (scene.Name == name)
                    {
                        return scene;
                    }
                }
                return null;
            }
        }

        protected override void InsertItem(int index, Scene item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }
}
