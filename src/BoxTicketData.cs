/*
 * Plain data for one box ticket item: id, category, name, description and count.
 */
using UnityEngine;

public class BoxTicketData {
		public int id;
		public int item_category;
		public string item_description;
		public int item_id;
		public string item_name;
		public int item_num;
}
