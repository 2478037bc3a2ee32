#!/usr/bin/env python3
"""Builds the game's .ds tables from their text sources.

    python3 tools/build_ds.py

Each tools/data/<Table>.txt becomes Assets/StreamingAssets/<Table>.ds.

Source format: UTF-8 text, one record a line, cells separated by '|' and
trimmed (so a text cannot hold '|' or start/end with spaces). Blank lines
and lines starting with '#' are skipped. The first other line is the
header: one "name:type" per column, in the order HeroquestParser reads the
fields. Types are the DSFile ones: int, float, bool (0/1), short, string.
In a string cell "\\n" stands for a line break; an empty cell is "".

Output (little-endian, no padding): int32 0 (length of the skipped binary
block), int32 record count, then each record's fields in column order.
int = int32, float = IEEE single, bool = 1 byte, short = int16,
string = int16 byte length + UTF-8 bytes.
"""
import struct
import sys
from pathlib import Path

ROOT = Path(__file__).resolve().parent.parent
SOURCES = ROOT / "tools" / "data"
OUTPUT = ROOT / "Assets" / "StreamingAssets"


def pack_bool(cell):
    if cell not in ("0", "1"):
        raise ValueError("bool must be 0 or 1, got %r" % cell)
    return struct.pack("<?", cell == "1")


def pack_string(cell):
    data = cell.replace("\\n", "\n").encode("utf-8")
    if len(data) > 32767:
        raise ValueError("string longer than 32767 bytes")
    return struct.pack("<h", len(data)) + data


PACKERS = {
    "int": lambda cell: struct.pack("<i", int(cell)),
    "short": lambda cell: struct.pack("<h", int(cell)),
    "float": lambda cell: struct.pack("<f", float(cell)),
    "bool": pack_bool,
    "string": pack_string,
}


def convert(source):
    lines = [(no, line) for no, line in enumerate(source.read_text(encoding="utf-8").splitlines(), 1)
             if line.strip() and not line.lstrip().startswith("#")]
    header, rows = lines[0][1], lines[1:]
    columns = []
    for column in (cell.strip() for cell in header.split("|")):
        name, _, kind = column.partition(":")
        if kind not in PACKERS:
            raise SystemExit("%s: column %r has no known type" % (source.name, column))
        columns.append((name, kind))

    out = bytearray(struct.pack("<ii", 0, len(rows)))
    for no, line in rows:
        cells = [cell.strip() for cell in line.split("|")]
        if len(cells) != len(columns):
            raise SystemExit("%s:%d: %d cells for %d columns" % (source.name, no, len(cells), len(columns)))
        for (name, kind), cell in zip(columns, cells):
            try:
                out += PACKERS[kind](cell)
            except ValueError as error:
                raise SystemExit("%s:%d: column %s: %s" % (source.name, no, name, error))
    return bytes(out), len(rows)


def main():
    OUTPUT.mkdir(parents=True, exist_ok=True)
    for source in sorted(SOURCES.glob("*.txt")):
        data, count = convert(source)
        target = OUTPUT / (source.stem + ".ds")
        target.write_bytes(data)
        print("%-18s %3d rows %6d bytes" % (target.name, count, len(data)))


if __name__ == "__main__":
    sys.exit(main())
