/*
 * Serializable three-value enum whose default, none, is zero; the declaration order fixes each
 * value.
 */
using UnityEngine;

/*
 * ガチャアニメパートの情報
 */
[System.Serializable]
public enum act_piece
{
  none,
  select_img,
  select_detail
}
