// Stand-in for the Cell web report control (华表 Cell, an ActiveX report renderer that can't be had here).
// The print pages hold an empty <object id="cWeb"> and write a script that fills it; this file gives them
// the global cWeb with only the methods those scripts call, written from how they call them:
// a workbook of sheets whose cells SetCellString/SetCellDouble set and GetCellString reads back,
// InsertSheet/CopySheet/SetCurSheet/SetRowHidden, images placed by AddImage/SetCellImage.
// PrintPreview shows each sheet as a plain HTML table in place of the object; PrintSheet prints that.
// A page that opens several files in turn (one preview or print each) gets one block of tables a file.
// The .cll templates are layout art that can't be had: OpenFile starts a blank sheet.
// Login is the control's registration: it checks nothing and changes nothing.
var cWeb = (function () {
	var sheets, current, images;	// the open file: sheets of cells by "row,col" ({ text, image }) and hidden rows
	var file = 0;	// counts the files opened, so that each file's tables go into a block of their own
	var view = null, blocks = {};	// what stands where the object was, and a block a file in it

	function blank() {
		sheets = [newSheet()];
		current = 0;
		images = [];	// AddImage's list, by the index it returns
		file++;
	}

	function newSheet() { return { cells: {}, hidden: {} }; }

	function sheet(n) {
		n = Number(n) || 0;
		while (sheets.length <= n) sheets.push(newSheet());
		return sheets[n];
	}

	function cell(col, row, n) {
		var s = sheet(n), key = Number(row) + "," + Number(col);
		return s.cells[key] || (s.cells[key] = { text: "", image: null });
	}

	function text(v) { return v === undefined || v === null ? "" : String(v); }

	// Each sheet of the open file that holds a cell becomes a table of the rows and columns it uses,
	// less its hidden rows; the tables go into the file's block.
	function render() {
		if (!view) {
			view = document.createElement("div");
			var obj = document.getElementById("cWeb");
			if (obj && obj.tagName.toLowerCase() == "object")
				obj.parentNode.replaceChild(view, obj);
			else
				document.body.appendChild(view);
		}
		var block = blocks[file];
		if (!block) {
			block = blocks[file] = document.createElement("div");
			view.appendChild(block);
		}
		block.innerHTML = "";
		for (var i = 0; i < sheets.length; i++) {
			var s = sheets[i], r0 = Infinity, r1 = 0, c0 = Infinity, c1 = 0;
			for (var key in s.cells) {
				var p = key.split(","), r = Number(p[0]), c = Number(p[1]);
				if (r < r0) r0 = r;
				if (r > r1) r1 = r;
				if (c < c0) c0 = c;
				if (c > c1) c1 = c;
			}
			if (r1 == 0) continue;
			var table = document.createElement("table");
			table.border = "1";
			table.cellSpacing = "0";
			table.cellPadding = "3";
			table.style.borderCollapse = "collapse";
			table.style.whiteSpace = "pre-wrap";
			table.style.marginBottom = "1em";
			if (view.getElementsByTagName("table").length > 0) table.style.pageBreakBefore = "always";
			for (var row = r0; row <= r1; row++) {
				if (s.hidden[row]) continue;
				var tr = table.insertRow(-1);
				for (var col = c0; col <= c1; col++) {
					var td = tr.insertCell(-1), ce = s.cells[row + "," + col];
					if (!ce) continue;
					if (ce.image !== null && images[ce.image] !== undefined) {
						var img = document.createElement("img");
						img.src = images[ce.image];
						img.alt = "";
						td.appendChild(img);
					}
					td.appendChild(document.createTextNode(ce.text));
				}
			}
			block.appendChild(table);
		}
		return block;
	}

	blank();
	return {
		Login: function (user, pwd, serial, key) {
		},
		OpenFile: function (url, pwd) {
			blank();
		},
		CloseFile: function () {
			blank();
		},
		SetCellString: function (col, row, n, value) {
			cell(col, row, n).text = text(value);
		},
		SetCellDouble: function (col, row, n, value) {
			var d = Number(value);
			cell(col, row, n).text = value === undefined || value === null || value === "" || isNaN(d) ? "" : String(d);
		},
		GetCellString: function (col, row, n) {
			var ce = sheet(n).cells[Number(row) + "," + Number(col)];
			return ce ? ce.text : "";
		},
		// InsertSheet(at, count) puts count blank sheets before sheet at
		InsertSheet: function (at, count) {
			at = Math.min(Number(at) || 0, sheets.length);
			for (var i = 0; i < (Number(count) || 0); i++)
				sheets.splice(at, 0, newSheet());
		},
		// CopySheet(to, from): sheet to becomes a copy of sheet from
		CopySheet: function (to, from) {
			var f = sheet(from), t = sheet(to), key;
			t.cells = {};
			t.hidden = {};
			for (key in f.cells) t.cells[key] = { text: f.cells[key].text, image: f.cells[key].image };
			for (key in f.hidden) t.hidden[key] = true;
		},
		SetCurSheet: function (n) {
			sheet(n);
			current = Number(n) || 0;
		},
		// SetRowHidden(from, to) hides rows from..to of the current sheet
		SetRowHidden: function (from, to) {
			var s = sheet(current);
			for (var r = Number(from); r <= Number(to); r++) s.hidden[r] = true;
		},
		AddImage: function (url) {
			images.push(text(url));
			return images.length - 1;
		},
		SetCellImage: function (col, row, n, image, style, halign, valign) {
			cell(col, row, n).image = image;
		},
		PrintSetSheetOpt: function (opt) {
		},
		PrintPreview: function (all, n) {
			render();
		},
		// prints the open file's tables alone: the other files' blocks are hidden while the browser prints
		PrintSheet: function (dialog, n) {
			var block = render(), others = [];
			for (var f in blocks)
				if (blocks[f] !== block && blocks[f].style.display != "none") {
					blocks[f].style.display = "none";
					others.push(blocks[f]);
				}
			window.print();
			for (var i = 0; i < others.length; i++) others[i].style.display = "";
		}
	};
})();
