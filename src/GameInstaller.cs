/*
 * Binds seven service classes in the scene's container, so every injected field of one of these
 * types, such as LoadLevelSceneAction's LevelManager, gets the same object.
 */
using Zenject;

/// <summary>
/// The game's services, one instance each.
/// </summary>
public class GameInstaller : MonoInstaller
{
    public override void InstallBindings()
    {
        Container.Bind<LevelManager>().AsSingle();
        Container.Bind<GameSceneManager>().AsSingle();
        Container.Bind<GameLanguageManager>().AsSingle();
        Container.Bind<MessageManager>().AsSingle();
        Container.Bind<SQLHandler>().AsSingle();
        Container.Bind<ADManager>().AsSingle();
        Container.Bind<TalkingDataController>().AsSingle();
    }
}
