/*
 * Paged list of rooms of one RoomType in a scrolling table. AddItems adds rows for new RoomPacks
 * and skips ids already shown. After a full page it waits for the scroll view's bottom, then
 * raises EndReached with the room type and current row count so a caller can request more.
 * BottomItemLoader is hidden while a page is added and shown again when more rows are expected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Multiplayer;
using UnityEngine;

public class List : MonoBehaviour
{
    public BottomItemLoader BottomItemLoader;
    public UIScrollViewAdv Panel;
    public RoomType RoomType;

    public UITablePositioned Table;
    public UILabel Label;

    public event Action<RoomType, int> EndReached;

    private void OnListEndReached()
    {
        if (EndReached != null)
        {
            // The table's child count serves as the number of rooms already loaded.
            EndReached(RoomType, Table.transform.childCount);
        }
    }

    void Start()
    {
        // Taller screens shrink the table by 1.3 and scale the label by 0.7692308, which is 1 /
        // 1.3; other screens enlarge the table by 1.1.
        if (DeviceInfo.Is3To4RatioOrBigger)
        {
            Table.transform.localScale /= 1.3f;
            Label.SetVector2Scale(0.7692308f);
        }
        else
        {
            Table.transform.localScale *= 1.1f;
        }
    }

    void OnEnable()
    {
        if (BottomItemLoader.gameObject.activeSelf)
        {
            this.BottomItemLoader.Enabled = true;
        }
    }

    public void AddItems(List<RoomPack> roomPack, RoomListItem itemPrefab, Action<ListItem> onClickReciever)
    {
        this.BottomItemLoader.Enabled = false;

        // Ids of rows already in the table. Matching packs are removed from the caller's list in
        // place, so the caller's list changes too.
        var alreadyPersistingItems = new List<int>(Table.transform.GetComponentsInChildren<RoomListItem>().Select(i => i.GetValue<RoomPack>().Id));
        var removedCount = roomPack.RemoveAll(rp => alreadyPersistingItems.Contains(rp.Id));

        var count = alreadyPersistingItems.Count;
        foreach (var pack in roomPack)
        {
            var newItem = NGUITools.AddChild(Table.gameObject, itemPrefab.gameObject).GetComponent<RoomListItem>();
            // Names are zero-padded counters that continue after the existing rows; for example,
            // the first new row after 50 is named 00050, so name order follows arrival order.
            newItem.name = (count++).ToString("00000");

            newItem.Text = pack.Name;
            newItem.HasPassword = pack.HasPassword;
            // Rows in a RoomsReadOnly list are never flagged as read-only.
            newItem.IsReadOnly = RoomType == RoomType.RoomsReadOnly ? false : pack.IsReadOnly;
            newItem.SetBottomText(pack);

            newItem.SetValue(pack);
            newItem.OnClick += onClickReciever;
        }

        Table.Reposition();

        // Only a full page of 50 rooms, counted before de-duplication, arms loading of the next
        // page, once.
        if (roomPack.Count + removedCount == 50)
        {
            Panel.BottomReached -= PanelOnBottomReached;
            Panel.BottomReached += PanelOnBottomReached;
        }
    }

    public void Clear()
    {
        foreach (var roomItem in Table.GetComponentsInChildren<RoomListItem>())
        {
            Destroy(roomItem.gameObject);
        }

        // The delayed reset is scheduled only while the list is active in the hierarchy.
        if (gameObject.activeInHierarchy)
        {
            this.DelayedStart(ClearDelayed, 0.1f);
        }
    }

    private void ClearDelayed()
    {
        this.BottomItemLoader.Enabled = true;
        Table.Reposition();
        Panel.ResetPosition();
    }

    private void PanelOnBottomReached()
    {
        // Unsubscribes itself, so each armed page raises EndReached once.
        Panel.BottomReached -= PanelOnBottomReached;

        this.BottomItemLoader.Enabled = true;
        Table.Reposition();
        OnListEndReached();
    }
}
