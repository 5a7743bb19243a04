namespace TelriTia
{
    /// <summary>
    /// Page qui héberge des UCPageAlbum : elle est prévenue quand une image est posée ou remplacée
    /// dans un cadre, pour tenir à jour les images utilisées du panneau de sélection.
    /// </summary>
    public interface IUCPageAlbum
    {
        void imageUsedUpdate(UCCadrePageAlbum cadre, ImageFile file, ImageUsedCtx ctx);
    }
}
