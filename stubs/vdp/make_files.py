#!/usr/bin/env python3
"""Fills a folder for the stand-in of the CUZK VFR download server (serve.py).

Each sample VFR xml file goes into <name>.xml.zip holding one entry named <name>.xml, as the server's
files are named: <yyyyMMdd>_OB_<kod>_UKSH.xml.zip and <yyyyMMdd>_ST_ZKSH.xml.zip.
--date yyyyMMdd gives the OB files that date prefix instead of their own (batch import asks for the
last day of the previous month).
Usage: python3 make_files.py [--date yyyyMMdd] <folder> <file.xml> ...
"""
import argparse
import os
import zipfile

parser = argparse.ArgumentParser()
parser.add_argument("--date")
parser.add_argument("folder")
parser.add_argument("files", nargs="+")
args = parser.parse_args()

os.makedirs(args.folder, exist_ok=True)
for path in args.files:
    name = os.path.basename(path)
    if args.date and name[8:12] == "_OB_":
        name = args.date + name[8:]
    with zipfile.ZipFile(os.path.join(args.folder, name + ".zip"), "w", zipfile.ZIP_DEFLATED) as archive:
        archive.write(path, name)
    print(name + ".zip")
