/*
 * Collecting a box device spawns a box text at the item and adds 1 to the box count. It flies the
 * text up 1.5 units in 0.7 s, then to the top panel's box icon in 0.8 s. When the flight ends, the
 * panel icon is turned on and the text is returned. The base ActiveItem is not called, so no score
 * text, PvP record or score display happens. The item itself is destroyed at once, while the
 * tweens run on the separate text object.
 */
using DG.Tweening;
using SkyForce;

public class BoxDeviceItem : BaseItem
{
    public override void ActiveItem(ShipController ship)
    {
        DestroyTextItem objBox = Singleton<GameController>.Instance.itemController.SqawnBoxDevice(type, transform.position);
        Singleton<GameController>.Instance.itemController.SetBoxDevice(1);

        UnityEngine.Vector3 v3End = objBox.transform.position;
        objBox.transform.localScale = new UnityEngine.Vector3(.5f, .5f, 0f);
        v3End.y += 1.5f;
        Sequence sqCollect = DOTween.Sequence();
        sqCollect.Append(objBox.gameObject.transform.DOMove(v3End, 0.7f)).Append(objBox.gameObject.transform.DOMove(Singleton<GameController>.Instance.uiController.topUIPanel.objBoxDevice.transform.position, 0.8f)).OnComplete(() =>
        {
            Singleton<GameController>.Instance.uiController.topUIPanel.ActiveBoxDevice(true);
            Singleton<GameController>.Instance.itemController.DestroyTextItem(objBox);
        });

        Sequence sqScale = DOTween.Sequence();
        // This runs alongside the move sequence with the same 0.7 s and 0.8 s steps: the text
        // grows from 0.5 to full size while rising, then shrinks to 0.3 on its way to the icon.
        sqScale.Append(objBox.gameObject.transform.DOScale(UnityEngine.Vector3.one, 0.7f)).Append(objBox.gameObject.transform.DOScale(new UnityEngine.Vector3(.3f, .3f, 0f), 0.8f));
        Singleton<GameController>.Instance.itemController.DestroyItem(this);

    }
}
