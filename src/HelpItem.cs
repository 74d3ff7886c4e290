/*
 * HelpRecord carries a title and a description. HelpItem copies one record into its two labels and
 * repositions the table. A coroutine then waits 0.1 seconds and adds a widget collider to the
 * table object. Destroying the item stops any coroutine that is still pending.
 */
using UnityEngine;
using System.Collections;


public class HelpRecord
{
    public string Title;
    public string Description;

    public HelpRecord(string title, string desc)
    {
        this.Title = title;
        this.Description = desc;
    }
}

public class HelpItem : MonoBehaviour
{
    public UILabel TitleLabel;
    public UILabel DescLabel;
    public UITable UiTable;
    void OnDestroy()
    {
        this.StopAllCoroutines();
    }

    public void FillData(HelpRecord record)
    {
        this.TitleLabel.text = record.Title;
        this.DescLabel.text = record.Description;
        this.UiTable.Reposition();

        StartCoroutine(Yield());
    }

    IEnumerator Yield()
    {
        yield return new WaitForSeconds(0.1f);
        NGUITools.AddWidgetCollider(UiTable.gameObject);
    }
}
